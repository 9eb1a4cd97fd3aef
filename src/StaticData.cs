/*
 * Holds static state for the pages to read and write directly, with no locking: the latest pack
 * statistics, the system-log page position, four value lists for the history charts and a name
 * table of the parameter store. ParamList is built once, when the class is first used, by
 * BuildParamList. That method fills every row with "" and then calls SetParam for each named range
 * of bytes. A word belongs to the row at its byte address divided by two.
 */
using System.Collections.Generic;
using MelneBex.model;

namespace MelneBex
{
    /// <summary>
    /// State shared by the pages: the last pack statistics, the parameter names, the system-log
    /// paging and the lists of the history charts.
    /// </summary>
    public static class StaticData
    {
        /// <summary>
        /// The last pack statistics read (reply 0x15 and the pack ID), null before the first read.
        /// </summary>
        public static Pack_ProtectInfo PackInfo;

        /// <summary>
        /// One row per word of the parameter store (row = byte address / 2, bytes 0..1023):
        /// {name, display scale}. A value shown to the user is the raw word divided by the scale.
        /// Rows of words that no page writes are "".
        /// </summary>
        public static string[,] ParamList = BuildParamList();

        /// <summary>
        /// The system-log page shown, counted from 1.
        /// </summary>
        public static int UNIT_CurrPageIndex = 1;

        /// <summary>
        /// Records on one system-log page.
        /// </summary>
        public static int UNIT_Page_Num = 20;

        /// <summary>
        /// These four series start empty and are neither filled nor cleared here; as static fields,
        /// each list is a single instance shared by the whole process.
        /// </summary>
        public static List<double> listCurrent = new List<double>();

        public static List<double> listMaxVoltage = new List<double>();

        public static List<double> listMinVoltage = new List<double>();

        public static List<double> listTotalVoltage = new List<double>();

        private static string[,] BuildParamList()
        {
            // 512 rows cover the 1024 bytes of the store, one row per 16-bit word; a range
            // reaching byte 1024 or beyond would index past the last row and throw.
            string[,] list = new string[512, 2];
            // Every row starts as {"", ""}, so a word that no call below names gives empty
            // strings, never null.
            for (int i = 0; i < list.GetLength(0); i++)
            {
                list[i, 0] = "";
                list[i, 1] = "";
            }

            //电压参数
            SetParam(list, 0, 2, "单体过压保护", "1000");
            // Each protection/recovery pair takes consecutive words: byte 0 is row 0 and byte 2 is
            // row 1. With scale 1000, a raw word of 3650 is shown as 3.65.
            SetParam(list, 2, 2, "单体过压恢复", "1000");
            SetParam(list, 4, 2, "单体2级过压保护", "1000");
            SetParam(list, 6, 2, "单体2级过压恢复", "1000");
            // With scale 10, a raw word of 512 is shown as 51.2.
            SetParam(list, 8, 2, "总压过压保护", "10");
            SetParam(list, 10, 2, "总压过压恢复", "10");
            SetParam(list, 12, 2, "单体欠压保护", "1000");
            SetParam(list, 14, 2, "单体欠压恢复", "1000");
            SetParam(list, 16, 2, "单体2级欠压保护", "1000");
            SetParam(list, 18, 2, "单体2级欠压恢复", "1000");
            SetParam(list, 20, 2, "总压欠压保护", "10");
            SetParam(list, 22, 2, "总压欠压恢复", "10");
            SetParam(list, 24, 2, "单体压差保护", "1000");
            SetParam(list, 26, 2, "单体压差恢复", "1000");
            // Bytes 28..31 are skipped, so rows 14 and 15 keep "" in both columns.
            SetParam(list, 32, 2, "单体过压告警", "1000");
            SetParam(list, 34, 2, "单体过压告警恢复", "1000");
            SetParam(list, 36, 2, "总压过压告警", "10");
            SetParam(list, 38, 2, "总压过压告警恢复", "10");
            SetParam(list, 40, 2, "单体欠压告警", "1000");
            SetParam(list, 42, 2, "单体欠压告警恢复", "1000");
            SetParam(list, 44, 2, "总压欠压告警", "10");
            SetParam(list, 46, 2, "总压欠压告警恢复", "10");
            SetParam(list, 48, 2, "单体压差告警", "1000");
            SetParam(list, 50, 2, "单体压差告警恢复", "1000");

            //温度参数
            SetParam(list, 56, 2, "电池高温充电保护", "1");
            // Temperature entries use scale 1, so the raw word is shown unchanged; bytes 52..55
            // are skipped, which leaves rows 26 and 27 empty.
            SetParam(list, 58, 2, "电池高温充电恢复", "1");
            SetParam(list, 60, 2, "电池高温放电保护", "1");
            SetParam(list, 62, 2, "电池高温放电恢复", "1");
            SetParam(list, 64, 2, "MOS高温保护", "1");
            SetParam(list, 66, 2, "MOS高温恢复", "1");
            SetParam(list, 68, 2, "电池低温充电保护", "1");
            SetParam(list, 70, 2, "电池低温充电恢复", "1");
            SetParam(list, 72, 2, "电池低温放电保护", "1");
            SetParam(list, 74, 2, "电池低温放电恢复", "1");
            SetParam(list, 80, 2, "电池高温充电告警", "1");
            SetParam(list, 82, 2, "电池高温充电告警恢复", "1");
            SetParam(list, 84, 2, "电池高温放电告警", "1");
            SetParam(list, 86, 2, "电池高温放电告警恢复", "1");
            SetParam(list, 88, 2, "MOS高温告警", "1");
            SetParam(list, 90, 2, "MOS高温告警恢复", "1");
            SetParam(list, 92, 2, "电池低温充电告警", "1");
            SetParam(list, 94, 2, "电池低温充电告警恢复", "1");
            SetParam(list, 96, 2, "电池低温放电告警", "1");
            SetParam(list, 98, 2, "电池低温放电告警恢复", "1");

            //电流参数
            SetParam(list, 104, 2, "充电过流保护", "10");
            SetParam(list, 106, 2, "充电过流保护延时", "1");
            SetParam(list, 108, 2, "放电过流保护", "10");
            SetParam(list, 110, 2, "放电过流保护延时", "1");
            SetParam(list, 112, 2, "放电二级过流保护", "10");
            SetParam(list, 114, 2, "放电二级过流保护延时", "1");
            SetParam(list, 116, 2, "短路保护电流", "1");
            SetParam(list, 118, 2, "短路保护延时", "1");
            SetParam(list, 124, 2, "充电过流告警", "10");
            SetParam(list, 126, 2, "充电过流告警恢复", "10");
            SetParam(list, 128, 2, "放电过流告警", "10");
            SetParam(list, 130, 2, "放电过流告警恢复", "10");
            SetParam(list, 132, 2, "SOC一级告警", "1");
            SetParam(list, 134, 2, "SOC二级告警", "1");

            //均衡参数
            SetParam(list, 136, 2, "均衡极限电压", "1000");
            SetParam(list, 138, 2, "均衡起控电压", "1000");
            SetParam(list, 140, 2, "均衡启动压差", "1000");
            SetParam(list, 142, 2, "均衡结束压差", "1000");
            SetParam(list, 144, 2, "均衡电流", "1");
            SetParam(list, 146, 2, "均衡充电电流", "10");

            //电池包参数
            SetParam(list, 152, 2, "电芯类型", "1");
            SetParam(list, 154, 2, "电池串数", "1");
            SetParam(list, 156, 2, "总压补偿", "10");
            SetParam(list, 158, 2, "放电截止电压", "1000");
            SetParam(list, 160, 2, "充电电流", "10");
            // A 4-byte value names two rows: from 162 / 2 = 81 up to (162 + 4) / 2 = 83 exclusive,
            // so rows 81 and 82, each with scale 1000000.
            SetParam(list, 162, 4, "电池物理容量", "1000000");
            SetParam(list, 166, 4, "剩余容量", "1000000");
            SetParam(list, 170, 4, "累计充放电量", "1000000");
            for (int n = 0; n <= 10; n++)
            {
                // n = 0 gives byte 174 with "100%SOC电压" and n = 10 gives byte 194 with "0%SOC电压":
                // eleven words that end just before the calibration mode at byte 196.
                SetParam(list, 174 + 2 * n, 2, (100 - 10 * n).ToString() + "%SOC电压", "1000");
            }
            SetParam(list, 196, 2, "SOC校准模式", "1");
            for (int n = 1; n <= 32; n++)
            {
                // n starts at 1, so the first slot lands at byte 198, after the calibration mode
                // at 196; n = 32 gives byte 260, the word just before the pack ID at 262.
                SetParam(list, 196 + 2 * n, 2, "连接片导阻" + n.ToString(), "10");
            }
            // 32 bytes name sixteen rows, 131 through 146, all with the same name and scale.
            SetParam(list, 262, 32, "电池包ID", "1");

            //系统参数
            SetParam(list, 298, 2, "电流系数", "10");
            SetParam(list, 300, 2, "自动待机监测时间", "1");
            SetParam(list, 302, 2, "蓝牙ADD值", "1");
            SetParam(list, 304, 2, "静置电流", "10");
            SetParam(list, 306, 2, "温度屏蔽", "1");
            SetParam(list, 308, 2, "预充判断电流", "1");
            SetParam(list, 310, 2, "系统总压", "1000");
            SetParam(list, 312, 2, "电池总压参数", "1");
            SetParam(list, 314, 2, "定时器初始时间", "1");
            SetParam(list, 316, 2, "禁止放电时间", "1");
            SetParam(list, 318, 2, "禁止充电时间", "1");
            SetParam(list, 320, 2, "允许放电时间", "1");
            SetParam(list, 322, 2, "允许充电时间", "1");
            SetParam(list, 324, 2, "跳线配置L", "1");
            SetParam(list, 326, 2, "跳线配置H", "1");
            // Each 8-byte password spans four rows; level 5 at byte 362 takes 12 bytes, rows 181
            // through 186.
            SetParam(list, 330, 8, "1级授权密码", "1");
            SetParam(list, 338, 8, "2级授权密码", "1");
            SetParam(list, 346, 8, "3级授权密码", "1");
            SetParam(list, 354, 8, "4级授权密码", "1");
            SetParam(list, 362, 12, "5级授权密码", "1");

            //其他参数
            SetParam(list, 378, 2, "轮胎长度", "1");
            SetParam(list, 380, 2, "一周脉冲次数", "1");
            SetParam(list, 382, 2, "从机数量", "1");
            for (int n = 1; n <= 6; n++)
            {
                // n = 1..6 gives bytes 384..394, rows 192 through 197; rows 198..287 stay empty up
                // to the serial number at byte 576.
                SetParam(list, 382 + 2 * n, 2, "附加参数" + n.ToString(), "1");
            }

            //采集参数
            SetParam(list, 576, 14, "授权序列号", "1");
            // The serial number above covers rows 288 through 294, so this word at byte 590 is row
            // 295.
            SetParam(list, 590, 2, "CAN/485通讯选择", "1");
            SetParam(list, 592, 2, "波特率1", "1");
            SetParam(list, 594, 2, "波特率2", "1");
            SetParam(list, 596, 2, "波特率3", "1");
            SetParam(list, 598, 2, "波特率4", "1");
            SetParam(list, 600, 2, "CAN波特率", "1");
            SetParam(list, 602, 2, "功能设定1", "1");
            SetParam(list, 604, 2, "功能设定2", "1");
            SetParam(list, 606, 2, "类型设置", "1");
            SetParam(list, 608, 2, "最大串数", "1");
            SetParam(list, 610, 2, "温度采样数量", "1");
            SetParam(list, 612, 2, "标称电压", "1000");
            SetParam(list, 614, 2, "真实电压", "1");
            SetParam(list, 616, 2, "温度标定距离", "10");
            SetParam(list, 618, 2, "串口0设置", "1");
            SetParam(list, 620, 16, "硬件版本", "1");
            SetParam(list, 636, 16, "软件版本", "1");
            SetParam(list, 652, 16, "唯一编码", "1");
            SetParam(list, 668, 8, "生产日期", "1");
            SetParam(list, 676, 8, "出厂日期", "1");
            SetParam(list, 684, 16, "蓝牙名称", "1");
            // Byte 700 is row 350; the highest row named in this method is 351, well inside the
            // 512 rows.
            SetParam(list, 700, 2, "短路保护电流", "1");
            SetParam(list, 702, 2, "短路保护延时", "1");
            return list;
        }

        /// <summary>
        /// Names every word of the byteCount bytes from byte address.
        /// </summary>
        private static void SetParam(string[,] list, int address, int byteCount, string name, string scale)
        {
            // Example: address 162 with byteCount 4 gives i = 81 and 82. An odd byteCount drops
            // its last byte, so address 0 with 3 bytes names row 0 only. A row set twice keeps the
            // last name and scale.
            for (int i = address / 2; i < (address + byteCount) / 2; i++)
            {
                list[i, 0] = name;
                list[i, 1] = scale;
            }
        }
    }
}
