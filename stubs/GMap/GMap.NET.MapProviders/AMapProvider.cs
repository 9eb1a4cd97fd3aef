// Stand-in for the map control library: the map provider that the program picks. It serves no tiles.
namespace GMap.NET.MapProviders
{
    public class AMapProvider
    {
        public static readonly AMapProvider Instance = new AMapProvider();

        private AMapProvider()
        {
        }
    }
}
