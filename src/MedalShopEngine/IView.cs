/*
 * Minimal screen contract: show the view, hide it, or go back from it.
 */
namespace MedalShopEngine
{
	public interface IView
	{
		void Show();
		void Hide();
		void Back();
	}
}
