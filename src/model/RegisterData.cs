namespace MelneBex.model
{
    /// <summary>
    /// One live-data snapshot (reply 0x11), in the board's units.
    /// </summary>
    public class RegisterData
    {
        /// <summary>
        /// Pack voltage, 0.01 V.
        /// </summary>
        public ushort Voltage_Pack { get; set; }

        /// <summary>
        /// Current, 0.1 A (negative when discharging).
        /// </summary>
        public short Current_Value { get; set; }

        /// <summary>
        /// State of charge, %.
        /// </summary>
        public int Pack_SOC { get; set; }

        /// <summary>
        /// Row of AntDict.BatteryState.
        /// </summary>
        public int SystemState { get; set; }

        /// <summary>
        /// Row of AntDict.CH_MOS_State.
        /// </summary>
        public int CH_MOS_State { get; set; }

        /// <summary>
        /// Row of AntDict.DIS_MOS_State.
        /// </summary>
        public int DIS_MOS_State { get; set; }

        /// <summary>
        /// Row of AntDict.Balance_State.
        /// </summary>
        public int Balance_State { get; set; }

        public int PACK_Cell_Num { get; set; }

        /// <summary>
        /// Key of AntDict.BatteryType.
        /// </summary>
        public ushort PackCellType { get; set; }

        /// <summary>
        /// 0.001 Ah.
        /// </summary>
        public uint Pack_All_AH { get; set; }

        /// <summary>
        /// 0.000001 Ah.
        /// </summary>
        public uint Pack_Remain_AH { get; set; }

        /// <summary>
        /// 0.000001 Ah.
        /// </summary>
        public uint Pack_Physics_AH { get; set; }

        /// <summary>
        /// W.
        /// </summary>
        public int Pack_Power { get; set; }

        /// <summary>
        /// mV.
        /// </summary>
        public ushort Voltage_Cell_Max_Value { get; set; }

        public ushort Voltage_Cell_Min_Value { get; set; }

        public ushort Voltage_Cell_Average_Value { get; set; }

        public ushort Voltage_Cell_Difference { get; set; }

        /// <summary>
        /// Cell number, counted from 1.
        /// </summary>
        public int Voltage_Cell_Max_Pos { get; set; }

        public int Voltage_Cell_Min_Pos { get; set; }

        /// <summary>
        /// ℃.
        /// </summary>
        public short Temperature_MOS { get; set; }

        public short Temperature_Balance { get; set; }

        /// <summary>
        /// One entry per temperature sensor, ℃.
        /// </summary>
        public short[] Temperature_Value { get; set; } = new short[0];

        public ushort Voltage_DS_Value { get; set; }

        public ushort Voltage_DIS_MOS_Value { get; set; }

        public ushort Voltage_CH_MOS_Value { get; set; }

        /// <summary>
        /// Bit i set: cell i (from 0) is balancing.
        /// </summary>
        public uint Balance_State_Bit { get; set; }

        /// <summary>
        /// Bit i set: row i of AntDict.ProtectMackString is active.
        /// </summary>
        public ulong ProtectMack_Bit { get; set; }

        /// <summary>
        /// Bit i set: row i of AntDict.WarningMackString is active.
        /// </summary>
        public ulong WarningMack_Bit { get; set; }

        /// <summary>
        /// Board run time, ms.
        /// </summary>
        public uint All_Timer_ms { get; set; }

        /// <summary>
        /// s.
        /// </summary>
        public uint All_DisTimer_s { get; set; }

        /// <summary>
        /// s.
        /// </summary>
        public uint All_ChTimer_s { get; set; }

        /// <summary>
        /// 0.001 Ah.
        /// </summary>
        public uint Pack_All_DisAH { get; set; }

        /// <summary>
        /// 0.001 Ah.
        /// </summary>
        public uint Pack_All_ChAH { get; set; }

        /// <summary>
        /// s.
        /// </summary>
        public uint CHG_duration { get; set; }

        /// <summary>
        /// s.
        /// </summary>
        public uint CHG_interval { get; set; }

        /// <summary>
        /// s.
        /// </summary>
        public ushort CT_remaining { get; set; }

        /// <summary>
        /// s.
        /// </summary>
        public ushort RT_discharge { get; set; }

        /// <summary>
        /// One entry per cell, mV.
        /// </summary>
        public ushort[] Voltage_Cell_Value { get; set; } = new ushort[0];
    }
}
