// Stand-in for the map control library: the look of a marker.
namespace GMap.NET.WindowsForms.Markers
{
    public enum GMarkerGoogleType
    {
        red_small
    }
}
