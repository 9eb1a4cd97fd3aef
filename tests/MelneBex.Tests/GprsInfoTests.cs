using System;
using System.Text;
using System.Windows.Forms;
using GMap.NET.WindowsForms;
using Xunit;

namespace MelneBex.Tests
{
    public class GprsInfoTests
    {
        [Fact]
        public void CellularFrameShowsThePositionAndAddsAMarker()
        {
            using (var session = new BoardSession(connect: false))
            {
                byte[] data = new byte[96];
                Encoding.ASCII.GetBytes("867530012345678").CopyTo(data, 42);
                BitConverter.GetBytes(225430000).CopyTo(data, 58);
                BitConverter.GetBytes(1140579000).CopyTo(data, 62);
                byte[] buf = new byte[512];
                Helper.WriteData(0, 96, 0x16, data).CopyTo(buf, 0);
                GMapOverlay overlay = session.Get<GMapOverlay>("markersOverlay");
                int markers = overlay.Markers.Count;

                session.Call("ShowGprsInfo", buf);
                session.Pump(100);

                Assert.Equal("22.543", session.Get<Control>("txt_gprs_latitude").Text);
                Assert.Equal("114.058", session.Get<Control>("txt_gprs_longitude").Text);
                Assert.Equal("867530012345678", session.Get<Control>("txt_gprs_IMEINumber").Text);
                Assert.Equal(markers + 1, overlay.Markers.Count);
            }
        }
    }
}
