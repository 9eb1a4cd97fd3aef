using System;
using MelneBex.model;
using Xunit;

namespace MelneBex.Tests
{
    public class HelperTests
    {
        [Fact]
        public void ReadDataBuildsRequestWithoutData()
        {
            // CRC-16/MODBUS of A1 02 06 01 20 is 0x2878, sent high byte first.
            Assert.Equal(new byte[] { 0x7E, 0xA1, 0x02, 0x06, 0x01, 0x20, 0x28, 0x78, 0xAA, 0x55 },
                Helper.ReadData(262, 32, 0x02));
        }

        [Fact]
        public void WriteDataPadsShortDataToLength()
        {
            // CRC-16/MODBUS of A1 22 58 00 04 2C 01 00 00 is 0xF30D.
            Assert.Equal(new byte[] { 0x7E, 0xA1, 0x22, 0x58, 0x00, 0x04, 0x2C, 0x01, 0x00, 0x00, 0xF3, 0x0D, 0xAA, 0x55 },
                Helper.WriteData(88, 4, 0x22, new byte[] { 0x2C, 0x01 }));
        }

        [Fact]
        public void StringPadRightGivesExactlyWidthBytes()
        {
            Assert.Equal(new byte[] { 0x61, 0x62, 0x63, 0x00, 0x00 }, Helper.StringPadRight("abc", 5, 0));
            Assert.Equal(new byte[] { 0x61, 0x62, 0x63, 0x64 }, Helper.StringPadRight("abcdef", 4, (char)0));
        }

        [Fact]
        public void DurationsShowHoursMinutesSeconds()
        {
            Assert.Equal("12h05m30s", Helper.SecondToHour(43530999u));
            Assert.Equal("100h00m01s", Helper.SecondToU32Hour(360001u));
            Assert.Equal("0h01m05s", Helper.SecondToU16Hour((ushort)65));
        }

        [Fact]
        public void PackStatisticsCountersFollowTheProtocolOrder()
        {
            byte[] data = new byte[40];
            data[0] = 7;
            data[38] = 0x02;
            data[39] = 0x01;
            Pack_ProtectInfo info = Helper.Pack_ProtectInfo(Helper.WriteData(0, 40, 0x15, data));
            Assert.Equal(7, info.CELL_OV_ProtectNum);
            Assert.Equal(0x0102, info.AbnormalReset);
        }

        [Fact]
        public void SyslogRecordsAreDecodedWithNamesAndScaledValues()
        {
            // Record 5: event row 1, items 0 (pack voltage, scale 1000), 1 (current, scale 10)
            // and 2 (SOC, scale 1); then record 6 with no items.
            byte[] data = new byte[12 + 12 + 12];
            data[0] = 5;
            BitConverter.GetBytes(3723000u).CopyTo(data, 2);
            data[6] = 1;
            BitConverter.GetBytes(0x7u).CopyTo(data, 8);
            BitConverter.GetBytes(52000).CopyTo(data, 12);
            BitConverter.GetBytes(-125).CopyTo(data, 16);
            BitConverter.GetBytes(80).CopyTo(data, 20);
            data[24] = 6;
            data[30] = 81;
            byte[] frame = Helper.WriteData(5, data.Length, 0x13, data);

            var records = Helper.GetPack_SysLog(frame);

            Assert.Equal(2, records.Count);
            Assert.Equal(5, records[0].iNo);
            Assert.Equal(3723000u, records[0].All_Timer_ms);
            Assert.Equal("单体过压保护", records[0].EventType);
            Assert.Equal(new[] { "总压:52.000", "电流:-12.5", "SOC:80" },
                records[0].ListEventData.ConvertAll(d => d.DataName + ":" + d.DataValue).ToArray());
            Assert.Equal("BMS启动", records[1].EventType);
            Assert.Empty(records[1].ListEventData);
            Assert.Equal(5, Helper.SyslogUpload_GetOneRecord(frame).iNo);
        }

        [Fact]
        public void SyslogOfAnotherTypeOrCutOffRecordGivesNothing()
        {
            byte[] data = new byte[12];
            data[8] = 0x01;  // announces one item that the data does not hold
            Assert.Empty(Helper.GetPack_SysLog(Helper.WriteData(0, 12, 0x13, data)));
            Assert.Null(Helper.SyslogUpload_GetOneRecord(Helper.WriteData(0, 12, 0x12, new byte[12])));
        }

        [Fact]
        public void LiveDataFrameIsParsed()
        {
            byte[] data = new byte[190];
            BitConverter.GetBytes((ushort)5234).CopyTo(data, 0);
            BitConverter.GetBytes((short)-30).CopyTo(data, 2);
            data[4] = 87;
            data[5] = 2;
            data[9] = 3;
            BitConverter.GetBytes((ushort)0xFAF2).CopyTo(data, 10);
            BitConverter.GetBytes(-250).CopyTo(data, 24);
            data[42] = 2;
            BitConverter.GetBytes((short)-5).CopyTo(data, 46);
            BitConverter.GetBytes(0x8000000000000002UL).CopyTo(data, 70);
            BitConverter.GetBytes(43530000u).CopyTo(data, 86);
            BitConverter.GetBytes((ushort)600).CopyTo(data, 116);
            BitConverter.GetBytes((ushort)3312).CopyTo(data, 118);
            BitConverter.GetBytes((ushort)3298).CopyTo(data, 122);

            RegisterData rg = Helper.GetRegisterData(Helper.WriteData(0, 190, 0x11, data));

            Assert.Equal(5234, rg.Voltage_Pack);
            Assert.Equal(-30, rg.Current_Value);
            Assert.Equal(87, rg.Pack_SOC);
            Assert.Equal(2, rg.SystemState);
            Assert.Equal(0xFAF2, rg.PackCellType);
            Assert.Equal(-250, rg.Pack_Power);
            Assert.Equal(new short[] { 0, -5 }, rg.Temperature_Value);
            Assert.Equal(0x8000000000000002UL, rg.ProtectMack_Bit);
            Assert.Equal(43530000u, rg.All_Timer_ms);
            Assert.Equal(600, rg.RT_discharge);
            Assert.Equal(new ushort[] { 3312, 0, 3298 }, rg.Voltage_Cell_Value);
        }

        [Fact]
        public void LiveDataOfAnotherTypeOrTooShortIsNull()
        {
            Assert.Null(Helper.GetRegisterData(Helper.WriteData(0, 190, 0x12, new byte[190])));
            Assert.Null(Helper.GetRegisterData(Helper.WriteData(0, 100, 0x11, new byte[100])));
        }
    }
}
