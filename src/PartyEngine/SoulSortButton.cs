/*
 * Represents one sort option: a press forwards to SoulSort.SortButtonClick, and Select swaps the
 * label sprite and the shared background sprite from SoulSort.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PartyEngine
{
	public class SoulSortButton : MonoBehaviour 
	{
        [SerializeField] private Image labelSprite;
        [SerializeField] private Image bgSprite;
        [SerializeField] private Sprite onSprite;
		[SerializeField] private Sprite offSprite;
	    private bool canSelect = false;
	    private SoulSort _sort;

	    public bool CanSelect
	    {
	        get { return canSelect; }
	    }

	    private void OnPress(bool isPress)
	    {
            // Only the press down acts; the release is ignored.
            if(isPress)
            {
                _sort = PartyScene.Instance.SoulSort;
                Click();
            }
	    }

        public void Select(bool selected)
        {
            // Fetched here as well because Setup can call Select before any press.
            _sort = PartyScene.Instance.SoulSort;
            labelSprite.sprite = selected ? onSprite : offSprite;
            bgSprite.sprite = selected ? _sort.SortBgOnSprite : _sort.SortBgOffSprite;
            // CanSelect reports false while this button is the selected one.
            canSelect = !selected;
        }

        private void Click()
        {
            _sort.SortButtonClick(this, true);
        }
	}
}
