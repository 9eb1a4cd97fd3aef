// Stand-in for the map control library: a double-buffered panel that draws no tiles, only the
// markers of its overlays, placed by a Web-Mercator projection at 256 * 2^Zoom pixels around
// the world, with Position at the centre of the panel.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms.Markers;

namespace GMap.NET.WindowsForms
{
    public class GMapControl : Panel
    {
        private const double TileSize = 256.0;
        private const int MarkerRadius = 4;

        private PointLatLng position;
        private double zoom;

        public GMapControl()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
            Overlays.CollectionChanged += Overlays_CollectionChanged;
        }

        public MapManager Manager { get; } = new MapManager();

        public string CacheLocation { get; set; }

        public AMapProvider MapProvider { get; set; }

        public int MinZoom { get; set; }

        public int MaxZoom { get; set; }

        public bool ShowCenter { get; set; }

        public MouseButtons DragButton { get; set; }

        public ObservableCollection<GMapOverlay> Overlays { get; } = new ObservableCollection<GMapOverlay>();

        public PointLatLng Position
        {
            get { return position; }
            set
            {
                position = value;
                Invalidate();
            }
        }

        public double Zoom
        {
            get { return zoom; }
            set
            {
                zoom = value;
                Invalidate();
            }
        }

        public GPoint FromLatLngToLocal(PointLatLng point)
        {
            double scale = TileSize * Math.Pow(2, Zoom);
            double x = ToWorldX(point.Lng, scale) - ToWorldX(Position.Lng, scale) + Width / 2.0;
            double y = ToWorldY(point.Lat, scale) - ToWorldY(Position.Lat, scale) + Height / 2.0;
            return new GPoint((long)Math.Round(x), (long)Math.Round(y));
        }

        public PointLatLng FromLocalToLatLng(int x, int y)
        {
            double scale = TileSize * Math.Pow(2, Zoom);
            double worldX = x - Width / 2.0 + ToWorldX(Position.Lng, scale);
            double worldY = y - Height / 2.0 + ToWorldY(Position.Lat, scale);
            double lng = worldX / scale * 360.0 - 180.0;
            double lat = Math.Atan(Math.Sinh(Math.PI * (1 - 2 * worldY / scale))) * 180.0 / Math.PI;
            return new PointLatLng(lat, lng);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (GMapOverlay overlay in Overlays)
            {
                foreach (GMarkerGoogle marker in overlay.Markers)
                {
                    GPoint p = FromLatLngToLocal(marker.Position);
                    e.Graphics.FillEllipse(Brushes.Red, p.X - MarkerRadius, p.Y - MarkerRadius, 2 * MarkerRadius, 2 * MarkerRadius);
                }
            }
        }

        private static double ToWorldX(double lng, double scale)
        {
            return (lng + 180.0) / 360.0 * scale;
        }

        private static double ToWorldY(double lat, double scale)
        {
            double sin = Math.Sin(lat * Math.PI / 180.0);
            return (0.5 - Math.Log((1 + sin) / (1 - sin)) / (4 * Math.PI)) * scale;
        }

        private void Overlays_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (GMapOverlay overlay in e.NewItems)
                {
                    overlay.Markers.CollectionChanged += Markers_CollectionChanged;
                }
            }
            Invalidate();
        }

        private void Markers_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Invalidate();
        }
    }
}
