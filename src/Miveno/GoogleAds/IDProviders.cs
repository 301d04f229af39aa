/*
 * Small contracts for supplying a device-specific ad ID and a name.
 */
namespace Miveno.GoogleAds
{
    public interface IAdIDProvider
    {
        string GetIDForCurrentDevice();
    }

    public interface INameProvider
    {
        string Name { get; }
    }
}
