/*
 * Decodes the cellular/GPS reply frame into a GprsInfoModel field by field at fixed offsets, and
 * shows the coordinates of a clicked map point. ResponseGprsInfo only reads the buffer; the frame
 * must reach byte 88, the seconds field, or the index throws.
 */
using MelneBex.model;
using System;
using System.Linq;
using System.Windows.Forms;
using GMap.NET;

namespace MelneBex
{
    using MelneBex.Forms;

    public partial class Form1 : Form
    {
        #region 4G/GPS信息
        /// <summary>
        /// The cellular/GPS reply (0x16): 96 data bytes from byte 6 of the frame, laid out as
        /// GPRSINFO in PROTOCOL.md (little-endian numbers, NUL-padded ASCII numbers).
        /// </summary>
        private GprsInfoModel ResponseGprsInfo(byte[] dataBuff)
        {
            GprsInfoModel gprsInfo = new GprsInfoModel();
            // Offsets are 6 plus the offset within the data, so the warning flags at data bytes
            // 0..1 are frame bytes 6..7.
            gprsInfo.WarningMark = BitConverter.ToUInt16(dataBuff, 6);
            gprsInfo.StatusMark = BitConverter.ToUInt16(dataBuff, 8);
            gprsInfo.gprs_4GSignalIntensity = dataBuff[10];
            gprsInfo.gprs_SatelliteCnt = dataBuff[11];
            // SIM, IMSI and IMEI are back to back: 20 bytes at 12..31, 16 at 32..47 and 16 at
            // 48..63.
            gprsInfo.gprs_SimNumber = Helper.ASCIITochar(dataBuff.Skip(12).Take(20).ToArray());
            gprsInfo.gprs_IMSINumber = Helper.ASCIITochar(dataBuff.Skip(32).Take(16).ToArray());
            gprsInfo.gprs_IMEINumber = Helper.ASCIITochar(dataBuff.Skip(48).Take(16).ToArray());
            // Latitude and longitude are kept as the raw signed 32-bit values, unscaled.
            gprsInfo.Gprs_Latitude = BitConverter.ToInt32(dataBuff, 64);
            gprsInfo.Gprs_Longitude = BitConverter.ToInt32(dataBuff, 68);
            gprsInfo.Gprs_Height = BitConverter.ToInt16(dataBuff, 72);
            gprsInfo.Speed = BitConverter.ToUInt16(dataBuff, 74);
            gprsInfo.Direction = BitConverter.ToUInt16(dataBuff, 76);
            gprsInfo.Mileage = BitConverter.ToUInt32(dataBuff, 78);
            gprsInfo.Year = BitConverter.ToUInt16(dataBuff, 82);
            gprsInfo.Month = dataBuff[84];
            gprsInfo.Day = dataBuff[85];
            gprsInfo.Hour = dataBuff[86];
            gprsInfo.Minute = dataBuff[87];
            gprsInfo.Second = dataBuff[88];
            return gprsInfo;
        }

        /// <summary>
        /// Shows the latitude and longitude of the clicked map point in a tip.
        /// </summary>
        private void mapControl1_MouseClick(object sender, MouseEventArgs e)
        {
            PointLatLng point = mapControl1.FromLocalToLatLng(e.X, e.Y);
            // Falls back to the Chinese label when the translation for the key is empty.
            string strLat = MultiLanguage.GetTextMsg("latitude").ToString() == "" ? "纬度" : MultiLanguage.GetTextMsg("latitude").ToString();
            string strLng = MultiLanguage.GetTextMsg("longitude").ToString() == "" ? "经度" : MultiLanguage.GetTextMsg("longitude").ToString();
            FrmTips.ShowTips(this, strLat + ": " + point.Lat.ToString("f6") + ", " + strLng + ": " + point.Lng.ToString("f6"));
        }
        #endregion
    }
}
