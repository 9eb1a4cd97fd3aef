// Stand-in for the map control library: a named layer of markers. GMapControl repaints when
// its Markers collection changes.
using System.Collections.ObjectModel;
using GMap.NET.WindowsForms.Markers;

namespace GMap.NET.WindowsForms
{
    public class GMapOverlay
    {
        // The name identifies the layer to the caller; the stand-in keeps no use for it.
        public GMapOverlay(string id)
        {
        }

        public ObservableCollection<GMarkerGoogle> Markers { get; } = new ObservableCollection<GMarkerGoogle>();
    }
}
