/*
 * The device size classes reported by INMDeviceInfoService.FormFactor.
 */
namespace QuasaDex.Misc.Core
{
    public enum NMFormFactor
    {
        Phone,
        Tablet
    }
}
