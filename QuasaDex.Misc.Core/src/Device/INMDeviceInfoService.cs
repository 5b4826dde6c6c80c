/*
 * Read-only device facts: platform, form factor, model and OS string.
 */
namespace QuasaDex.Misc.Core.Device
{
    public interface INMDeviceInfoService
    {
        NMPlatform Platform { get; }

        NMFormFactor FormFactor { get; }

        string Model { get; }

        string OS { get; }
    }
}
