/*
 * The two platforms reported by INMDeviceInfoService.Platform.
 */
namespace QuasaDex.Misc.Core
{
    public enum NMPlatform
    {
        iOS,
        Droid
    }
}
