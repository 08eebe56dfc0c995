// The effect packages' reference ids, the package numbers that EffectAnimation takes ("effect-" + id).
namespace AssetLoad
{
    public static class EffectPackage
    {
        public static class RefID
        {
            // No source gives ScreenUI_ButtonCommon's id; 30, the first number after the used ones (8-29), is a placeholder.
            public const int ScreenUI_ButtonCommon = 30;
        }
    }
}
