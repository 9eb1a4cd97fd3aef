// Stand-in for the map control library: the tile manager behind GMapControl.Manager.
namespace GMap.NET
{
    public class MapManager
    {
        public AccessMode Mode { get; set; }
    }
}
