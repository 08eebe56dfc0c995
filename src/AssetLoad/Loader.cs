/*
 * Carry the version list that AssetManager unpacks and keys by name.
 */
namespace AssetLoad
{
    public class AssetInfo
    {
        public string name;
        public string crc;
        public int version;
    }

    public class AssetVersion
    {
        public int version;
        public AssetInfo[] files;
    }
}
