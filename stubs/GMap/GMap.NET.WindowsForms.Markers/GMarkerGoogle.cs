// Stand-in for the map control library: a marker at one position, drawn by GMapControl.
namespace GMap.NET.WindowsForms.Markers
{
    public class GMarkerGoogle
    {
        public GMarkerGoogle(PointLatLng p, GMarkerGoogleType type)
        {
            Position = p;
        }

        // Every marker is drawn as a small red dot, so the type is not kept.
        public PointLatLng Position { get; }
    }
}
