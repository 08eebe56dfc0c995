/*
 * Holds the gift list received from the server and counts how many gifts are not marked important;
 * ClearData drops the list.
 */
using Global;
using Model;

namespace GiftEngine
{
    public class GiftData
    {
        public UserGift[] Gifts { get; private set; }
        public int UnimportantPresentCount
        {
            get
            {
                // A null or empty list counts as 0.
                return this.Gifts.IsNullOrEmpty() ? 0 : this.Gifts.CountData(g => !g.important);
            }
        }

        public void SetUserGiftList(UserGiftList list)
        {
            this.Gifts = list.user_gifts;
        }

        public void ClearData()
        {
            this.Gifts = null;
        }
    }
}
