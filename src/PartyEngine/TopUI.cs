/*
 * Builds a party scroll view once under a root object and exposes it, and looks up party pairs by
 * one-based indices in a list of parts. Clean empties that list and destroys everything under the
 * root, so MakeScroll can build the scroll again.
 */
using Nordatro.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PartyEngine
{
    public class TopUI : MonoBehaviour
    {
        [SerializeField] private GameObject rootObject;
        [SerializeField] private GameObject scrollViewPrefab;
        [SerializeField] private Image topReceiver;
        [SerializeField] private ScrollPosition scrollPosition;
        [Space(5)] private UIScrollView scrollView;

        private Model.UserDeckData deckCache;
        private List<PartyParts> partsList = new List<PartyParts>();

        public UIScrollView ScrollView { get => scrollView; }
        public Model.UserDeckData DeckCache { get => deckCache; set => deckCache = value; }
        public List<PartyParts> PartsList { get => partsList; }

        public void SetReceiverColor(Color color) { topReceiver.color = color; }
        public void RootActive(bool value) { rootObject.SetActive(value); }
        public void ReceiverEnable(bool value) { topReceiver.gameObject.SetActive(value); }
        public void MakeScroll()
        {
            // The child check means repeated calls build only once; Destroy in Clean completes at
            // the end of the frame, so a rebuild works from the next frame.
            if (rootObject.transform.childCount == 0)
            {
                GameObject scrollObj = Instantiate(scrollViewPrefab);
                scrollObj.transform.SetParent(rootObject.transform);
                // SetParent keeps the world position by default, so local position and scale are
                // reset to sit at the root's origin at unit size.
                scrollObj.transform.localPosition = Vector3.zero;
                scrollObj.transform.localScale = Vector3.one;

                PartyScroll scroll = scrollObj.GetComponent<PartyScroll>();
                scroll.Init();
                scroll.SetupScrollPosition(scrollPosition);
                scroll.Make();
                scrollView = scroll.transform.GetComponent<UIScrollView>();
            }
        }

        public void Clean()
        {
            partsList.Clear();
            foreach (Transform child in rootObject.transform)
                Destroy(child.gameObject);
        }

        public PartyPair GetPartyPair(int sequence, int position)
        {
            // Both indices are one-based: (1, 1) reads partsList[0].Pairs[0], and zero or
            // too-large values throw.
            return partsList[sequence - 1].Pairs[position - 1];
        }
    }
}
