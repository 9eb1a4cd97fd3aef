namespace MelneBex.model
{
    /// <summary>
    /// Pack statistics (reply 0x15): protection and reset counters, and the pack ID.
    /// </summary>
    public class Pack_ProtectInfo
    {
        /// <summary>
        /// Starts as "", so an unfilled model shows an empty ID, not null.
        /// </summary>
        public string Pack_ID { get; set; } = "";

        /// <summary>
        /// Each counter is an unsigned 16-bit value, 0..65535, and starts at 0.
        /// </summary>
        public ushort CELL_OV_ProtectNum { get; set; }

        public ushort CH_OC_ProtectNum { get; set; }

        public ushort PACK_OV_ProtectNum { get; set; }

        public ushort DIS_OC_ProtectNum { get; set; }

        public ushort CELL_UV_ProtectNum { get; set; }

        public ushort ShortCircuitProtectNum { get; set; }

        public ushort PACK_UV_ProtectNum { get; set; }

        public ushort CELL_Voltaget_Difference_ProtecNum { get; set; }

        public ushort Pack_CH_NUM { get; set; }

        public ushort Pack_Cyc_NUM { get; set; }

        public ushort Pack_CH_OT_ProtectNum { get; set; }

        public ushort OFF_MinVoltage_NUM { get; set; }

        public ushort Pack_DIS_OT_RecoverNum { get; set; }

        public ushort Current_Error_NUM { get; set; }

        public ushort Pack_Power_OT_ProtectNum { get; set; }

        public ushort ManualReset_NUM { get; set; }

        public ushort Pack_CH_UT_ProtectNum { get; set; }

        public ushort DogReset_NUM { get; set; }

        public ushort Pack_DIS_UT_ProtectNum { get; set; }

        public ushort AbnormalReset { get; set; }
    }
}
