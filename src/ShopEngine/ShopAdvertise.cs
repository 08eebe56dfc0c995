/*
 * Reference-counts an advertisement image. retain adds one and release subtracts one, clearing
 * once the count reaches zero or below. clear resets the count and releases and drops the image,
 * so a second clear does nothing.
 */
namespace ShopEngine
{
    public class ShopAdvertise
    {
        public int counter { get; private set; }

        public INordatroImage image;


        public void retain()
        {
            counter += 1;
        }

        public void release()
        {
            counter -= 1;
            if (counter <= 0)
                clear();
        }

        public void clear()
        {
            counter = 0;

            if (image != null)
            {
                image.Release();
                image = null;
            }
        }
    }

}
