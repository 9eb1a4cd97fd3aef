/*
 * Holds one decoded reply as plain properties with no logic. The strings start as "", and
 * position, motion and time are separate numeric fields, with units noted beside the position and
 * motion fields.
 */
namespace MelneBex.model
{
    /// <summary>
    /// Cellular and GPS information (reply 0x16).
    /// </summary>
    public class GprsInfoModel
    {
        /// <summary>
        /// Two 16-bit flag words kept raw; no bit is decoded here.
        /// </summary>
        public ushort WarningMark { get; set; }

        public ushort StatusMark { get; set; }

        public byte gprs_4GSignalIntensity { get; set; }

        public byte gprs_SatelliteCnt { get; set; }

        public string gprs_SimNumber { get; set; } = "";

        public string gprs_IMSINumber { get; set; } = "";

        public string gprs_IMEINumber { get; set; } = "";

        /// <summary>
        /// Degrees * 10^7.
        /// </summary>
        public int Gprs_Latitude { get; set; }

        /// <summary>
        /// Degrees * 10^7.
        /// </summary>
        public int Gprs_Longitude { get; set; }

        /// <summary>
        /// Metres.
        /// </summary>
        public short Gprs_Height { get; set; }

        /// <summary>
        /// km/h.
        /// </summary>
        public ushort Speed { get; set; }

        /// <summary>
        /// Degrees.
        /// </summary>
        public ushort Direction { get; set; }

        /// <summary>
        /// km.
        /// </summary>
        public uint Mileage { get; set; }

        /// <summary>
        /// The time is split into parts, with a full year in 16 bits and each other part in a byte;
        /// nothing here checks their ranges.
        /// </summary>
        public ushort Year { get; set; }

        public byte Month { get; set; }

        public byte Day { get; set; }

        public byte Hour { get; set; }

        public byte Minute { get; set; }

        public byte Second { get; set; }
    }
}
