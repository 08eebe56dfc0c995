// Replacement for the Utage plug-in: UguiNovelText, the uGUI text that the novel engine writes its messages into.
using UnityEngine.UI;

namespace Utage.UGUI
{
	public class UguiNovelText : Text
	{
	}
}
