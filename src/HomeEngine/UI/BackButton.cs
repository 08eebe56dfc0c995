using Nordatro;
using UnityEngine;
using Nordatro.Sound;

namespace HomeEngine.UI
{
	public class BackButton : MonoBehaviour 
	{
		[SerializeField] private GameObject topicPath;
		
		/// <summary>
		/// Each state moves up one level (HomeCanvas.BackScene). From the home top the event goes
		/// to the scene manager. Other states only play the sound.
		/// </summary>
		void OnClick()
		{
			HomeScene.Canvas.BackScene();
			AudioManager.PlaySE(SE.TapBack);
		}
	}
}
