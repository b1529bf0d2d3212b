// Stand-in of the Plugin.Geolocator package: the files name its namespaces only.
namespace Plugin.Geolocator
{
    public static class CrossGeolocator
    {
    }
}

namespace Plugin.Geolocator.Abstractions
{
    public interface IGeolocator
    {
    }
}
