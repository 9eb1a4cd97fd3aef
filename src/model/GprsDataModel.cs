/*
 * A plain settings holder with no logic. Numeric properties start at 0, and every string property
 * starts as "" rather than null, so a new instance can be shown or written before any read fills
 * it.
 */
namespace MelneBex.model
{
    /// <summary>
    /// The cellular settings of the cellular settings page (store of functions 0x07 / 0x26).
    /// </summary>
    public class GprsDataModel
    {
        /// <summary>
        /// Held in 16 bits, so a value above 65535 cannot be stored.
        /// </summary>
        public ushort BaudRate { get; set; }

        public string HomeServerDtuID { get; set; } = "";

        public string CustomerServerDtuID { get; set; } = "";

        public string Home_Server { get; set; } = "";

        public ushort Home_Server_Port { get; set; }

        public string Customer_Server { get; set; } = "";

        public ushort Customer_Server_Port { get; set; }

        public string DataRec_Upd_Server { get; set; } = "";

        public string DataRec_Upd_UserName { get; set; } = "";

        public string DataRec_Upd_UserPwd { get; set; } = "";

        public string Gprs_Ota_Server { get; set; } = "";

        public string Gprs_UserName { get; set; } = "";

        public string Gprs_UserPwd { get; set; } = "";

        public ushort Gprs_Port { get; set; }

        public string Gprs_FileName { get; set; } = "";

        public ushort Gprs_Upd { get; set; }

        public string Bms_Ota_Server { get; set; } = "";

        public string Bms_UserName { get; set; } = "";

        public string Bms_UserPwd { get; set; } = "";

        public ushort Bms_Port { get; set; }

        public string Bms_Upd_FileName { get; set; } = "";

        public ushort Bms_Upd { get; set; }

        /// <summary>
        /// Unsigned 32-bit, unlike the 16-bit ports and flags above.
        /// </summary>
        public uint RunTimes { get; set; }
    }
}
