/*
 * Holds shared lookup data for the program: server address strings and tables that turn numeric
 * codes from a battery management system into display text. The class has no methods, only public
 * static fields that are set up before first use and read directly by callers. None is const or
 * readonly, so any code can reassign a field or overwrite an array element, and every later reader
 * sees the change. Bit tables are string arrays whose rows pair a "Bit_n" key with a Chinese
 * label. Two dictionaries map integer codes to labels instead. Bits with no assigned meaning carry
 * their own number as their label, so a lookup still returns text, for example "43" for protection
 * bit 43.
 */
using GMap.NET.MapProviders;
using NPOI.SS.Formula.Functions;
using System.Collections.Generic;

namespace MelneBex
{
    /// <summary>
    /// In ProtectMackString, WarningMackString, CH_MOS_State, DIS_MOS_State, Balance_State,
    /// ControlResponse and BatteryState, row i holds key "Bit_i", so the label for bit n sits at
    /// [n, 1]. These tables have 64, 64, 32, 32, 16, 16 and 16 rows, and an index at or past that
    /// count throws IndexOutOfRangeException. SyslogEventType has 99 rows and SyslogDataItem has
    /// 63, and both start at "Bit_1", so code n sits at row n - 1: event code 5 is row 4.
    /// SyslogDataItem is sized [63, 1, 3], so its label is at [n - 1, 0, 1], and [n - 1, 0, 2]
    /// holds the numeric text "1000", "10" or "1". The dictionary indexers throw
    /// KeyNotFoundException outside 0xFAF1–0xFAF5 for BatteryType and outside 0–17 for ErrorType,
    /// which TryGetValue avoids.
    /// </summary>
    public static class AntDict
    {
        /// <summary>
        /// This field and MELNEVIK_TAOBAO are complete addresses that end in "/". No relative
        /// segment in this class is paired with them, so they are usable as they stand.
        /// </summary>
        public static string MELNEVIK_Officewebsite = "http://www.bms-vendor.example/";
        /// <summary>
        /// The server address fields below are spelled out in full. Changing the host in one of
        /// them leaves the others unchanged, so a server move means editing each field.
        /// </summary>
        public static string MELNEVIK_TAOBAO = "https://shop.example/";
        /// <summary>
        /// The text is the AntServerFile value followed by "queryResourceStorages?title=", but it
        /// is written out in full, so it does not follow changes to AntServerFile. Because it ends
        /// in "title=", text appended directly becomes that query value: appending "abc" ends the
        /// address in "?title=abc". Spaces, '&amp;' or '#' in the appended text change the request
        /// unless they are escaped first, for example with Uri.EscapeDataString.
        /// </summary>
        public static string MELNEVIK_ProductData = "https://bms-server.example:18000/api/blade-resource/resourceStorageEx/queryResourceStorages?title=";
        /// <summary>
        /// The text equals AntServerFile plus "resourceViewResId?id=", again written out in full
        /// rather than built from that field. The identifier must come last. Anything added after
        /// it needs its own leading '&amp;' to count as a separate query parameter.
        /// </summary>
        public static string MELNEVIK_ProductPreview = "https://bms-server.example:18000/api/blade-resource/resourceStorageEx/resourceViewResId?id=";



        /// <summary>
        /// The text ends in "/", while GetVersionInterface and DownloadNewFileInterface have no
        /// leading slash. Plain concatenation therefore gives one separator: AntServerFile +
        /// DownloadNewFileInterface + id ends in "resourceStorageEx/downloadResource?id=" followed
        /// by the id. Removing the trailing slash here would merge the two path segments.
        /// </summary>
        public static string AntServerFile = "https://bms-server.example:18000/api/blade-resource/resourceStorageEx/";

        //消息服务器新接口地址
        public static string GetVersionInterface = "getUpperComputerUpToDate";
        /// <summary>
        /// The text ends in "id=", so the identifier is appended straight after it with nothing
        /// between. GetVersionInterface, on the line above, has no query part, so no value is
        /// expected after it.
        /// </summary>
        public static string DownloadNewFileInterface = "downloadResource?id=";



       /// <summary>
       /// This is a second base address, separate from AntServerFile, and editing one does not move
       /// the other. It ends in "/" to match the two relative paths below, which have no leading
       /// slash. AntServer + DownloadInterface therefore yields "…/myxn-bms/sys/antdown/downFile/"
       /// with single separators.
       /// </summary>
       public  static string AntServer = "https://bms-server.example:10000/";    // 想要请求的url
       /// <summary>
       /// The text ends in "/", so a file name or id appended to it becomes the last path segment.
       /// A '/' inside that value would add extra segments, and spaces would need escaping.
       /// </summary>
       public  static string DownloadInterface = "myxn-bms/sys/antdown/downFile/";  // 文件下载地址
       public  static string UploadInterface = "myxn-bms/sys/antdown/writelog/ ";    //日志文件上传


        //保护位LOG数据
        public static string[,] ProtectMackString =
        {
                {   "Bit_0", "设置电芯类型"},
                {   "Bit_1", "单体过压保护"},
                {   "Bit_2", "单体2级过压保护"},
                {   "Bit_3", "总压过压保护"},
                {   "Bit_4", "单体欠压保护"},
                {   "Bit_5", "单体2级欠压保护"},
                {   "Bit_6", "总压欠压保护"},
                {   "Bit_7", "单体压差保护"},
                {   "Bit_8", " 电池高温充电保护"},
                {   "Bit_9", "电池高温放电保护"},
                {   "Bit_10", "MOS高温保护"},
                {   "Bit_11", "电池低温充电保护"},
                {   "Bit_12", "电池低温放电保护"},
                {   "Bit_13", "充电过流保护"},
                {   "Bit_14", "放电过流保护"},
                {   "Bit_15", "放电二级过流保护"},
                {   "Bit_16", "短路保护"},
                {   "Bit_17", "控制放电开关1"},
                {   "Bit_18", "控制放电开关2"},
                {   "Bit_19", "控制放电开关3"},
                {   "Bit_20", "控制放电开关4"},
                {   "Bit_21", "控制充电开关1"},
                {   "Bit_22", "控制充电开关2"},
                {   "Bit_23", "控制充电开关3"},
                {   "Bit_24", "控制充电开关4"},
                {   "Bit_25", "均衡线掉串"},
                {   "Bit_26", "电流异常"},
                {   "Bit_27", "放电MOS异常"},
                {   "Bit_28", "充电MOS异常"},
                {   "Bit_29", " 内部通信异常"},
                {   "Bit_30", "预充失败"},
                {   "Bit_31", "BMS初始化"},
                {   "Bit_32", "自检1"},
                {   "Bit_33", "自检2"},
                {   "Bit_34", "充电通信检测"},
                {   "Bit_35", "GPS丢失保护"},
                {   "Bit_36", "防打火工作"},
                {   "Bit_37", "自检3"},
                {   "Bit_38", "请升级固件"},
                {   "Bit_39", "继电器预充失败"},
                {   "Bit_40", "继电器粘连"},
                {   "Bit_41", "放电保险异常"},
                {   "Bit_42", "充电保险异常"},
                {   "Bit_43", "43"},
                {   "Bit_44", "44"},
                {   "Bit_45", "45"},
                {   "Bit_46", "46"},
                {   "Bit_47", " 47"},
                {   "Bit_48", "48"},
                {   "Bit_49", "49"},
                {   "Bit_50", "50"},
                {   "Bit_51", "51"},
                {   "Bit_52", "52"},
                {   "Bit_53", "53"},
                {   "Bit_54", "54"},
                {   "Bit_55", "55"},
                {   "Bit_56", "56"},
                {   "Bit_57", "57"},
                {   "Bit_58", "58"},
                {   "Bit_59", "59"},
                {   "Bit_60", "60"},
                {   "Bit_61", "61"},
                {   "Bit_62", "62"},
                {   "Bit_63", "63"},
        };

    //告警位LOG数据
    public static string[,] WarningMackString =
        {
                {"Bit_0", "单体过压告警"},
                {"Bit_1", "总压过压告警"},
                {"Bit_2", "单体欠压告警"},
                {"Bit_3", "总压欠压告警"},
                {"Bit_4", "单体压差告警"},
                {"Bit_5", "电池高温充电告警"},
                {"Bit_6", "电池高温放电告警"},
                {"Bit_7", "电池低温充电告警"},
                {"Bit_8", "电池低温放电告警"},
                {"Bit_9", "MOS高温告警"},
                {"Bit_10", "充电过流告警"},
                {"Bit_11", "放电过流告警"},
                {"Bit_12", "SOC一级告警"},
                {"Bit_13", "SOC二级告警"},
                {"Bit_14", "单体效验异常"},
                {"Bit_15", "总压单体效验异常"},
                {"Bit_16", "预充失败"},
                {"Bit_17", "电池充满"},
                {"Bit_18", "电池充电中标志"},
                {"Bit_19", "电池放电中标志"},
                {"Bit_20", "充电器连接CAN"},
                {"Bit_21", "充电器连接485"},
                {"Bit_22", "充电器连接CUR"},
                {"Bit_23", "充电MOS开"},
                {"Bit_24", "放电MOS开"},
                {"Bit_25", "均衡状态 开"},
                {"Bit_26", "待机状态"},
                {"Bit_27", "均衡极限"},
                {"Bit_28", "均衡压差"},
                {"Bit_29", "均衡自动"},
                {"Bit_30", "均衡过温"},
                {"Bit_31", "电压保护"},
                {"Bit_32", "温度保护"},
                {"Bit_33", "系统错误"},
                {"Bit_34", "GPS丢失"},
                {"Bit_35", "均衡测试"},
                {"Bit_36", "电加热开启"},
                {"Bit_37", "强制输出中"},
                {"Bit_38", "蓝牙关闭"},
                {"Bit_39", "继电器预充中"},
                {"Bit_40", "MOS预充中"},
                {"Bit_41", "充电继电器开"},
                {"Bit_42", "放电继电器开"},
                {"Bit_43", "晶振异常"},
                {"Bit_44", "强制开启充电"},
                {"Bit_45", "45"},
                {"Bit_46", "46"},
                {"Bit_47", "47"},
                {"Bit_48", "48"},
                {"Bit_49", "49"},
                {"Bit_50", "50"},
                {"Bit_51", "51"},
                {"Bit_52", "52"},
                {"Bit_53", "53"},
                {"Bit_54", "54"},
                {"Bit_55", "55"},
                {"Bit_56", "56"},
                {"Bit_57", "57"},
                {"Bit_58", "58"},
                {"Bit_59", "59"},
                {"Bit_60", "60"},
                {"Bit_61", "61"},
                {"Bit_62", "62"},
                {"Bit_63", "63"},
        };

    //充电MOS状态(二）
    public static string[,] CH_MOS_State =
        {
            {   "Bit_0", "关闭"},
            {   "Bit_1", "开启"},
            {   "Bit_2", "单体过压"},
            {   "Bit_3", "过流保护"},
            {   "Bit_4", "电池充满"},
            {   "Bit_5", "总压过压"},
            {   "Bit_6", "电池过温"},
            {   "Bit_7", "功率过温"},
            {   "Bit_8","电流异常"},
            {   "Bit_9", "均衡线掉串"},
            {   "Bit_10", "主板过温"},
            {   "Bit_11", "11"},
            {   "Bit_12", "开启失败"},
            {   "Bit_13", "放电管异常"},
            {   "Bit_14", "等待"},
            {   "Bit_15", "手动关闭"},
            {   "Bit_16", "二级过压"},
            {   "Bit_17", "低温保护"},
            {   "Bit_18", "压差超限"},
            {   "Bit_19", "19"},
            {   "Bit_20", "自检异常"},
            {   "Bit_21", "21"},
            {   "Bit_22", "22"},
            {   "Bit_23", "23"},
            {   "Bit_24", "24"},
            {   "Bit_25", "25"},
            {   "Bit_26", "26"},
            {   "Bit_27", "27"},
            {   "Bit_28", "28"},
            {   "Bit_29", "29"},
            {   "Bit_30", "30"},
            {   "Bit_31", "31"}
        };

    //放电MOS状态(一）
    public static string[,] DIS_MOS_State =
    {
            {   "Bit_0", "关闭"},
            {   "Bit_1", "开启"},
            {   "Bit_2", "单体欠压"},
            {   "Bit_3", "过流保护"},
            {   "Bit_4", "二级过流"},
            {   "Bit_5", "总压欠压"},
            {   "Bit_6", "电池过温"},
            {   "Bit_7", "功率过温"},
            {   "Bit_8","电流异常"},
            {   "Bit_9", "均衡线掉串"},
            {   "Bit_10", "主板过温"},
            {   "Bit_11", "充电开启"},
            {   "Bit_12", "短路保护"},
            {   "Bit_13", "放电管异常"},
            {   "Bit_14", "开启失败"},
            {   "Bit_15", "手动关闭"},
            {   "Bit_16", "二级欠压"},
            {   "Bit_17", "低温保护"},
            {   "Bit_18", "压差超限"},
            {   "Bit_19", "自检异常"},
            {   "Bit_20", "20"},
            {   "Bit_21", "21"},
            {   "Bit_22", "22"},
            {   "Bit_23", "23"},
            {   "Bit_24", "24"},
            {   "Bit_25", "25"},
            {   "Bit_26", "26"},
            {   "Bit_27", "27"},
            {   "Bit_28", "28"},
            {   "Bit_29", "29"},
            {   "Bit_30", "30"},
            {   "Bit_31", "31"}
        };

    //均衡状态(三
    public static string[,] Balance_State =
        {
            {   "Bit_0", "关闭"},
            {   "Bit_1", "极限均衡"},
            {   "Bit_2", "充电压差"},
            {   "Bit_3", "均衡过温"},
            {   "Bit_4", "自动均衡"},
            {   "Bit_5", "手动平衡"},
            {   "Bit_6", "6"},
            {   "Bit_7", "7"},
            {   "Bit_8", "8"},
            {   "Bit_9", "9"},
            {   "Bit_10", "10"},
            {   "Bit_11", "11"},
            {   "Bit_12", "12"},
            {   "Bit_13", "13"},
            {   "Bit_14", "14"},
            {   "Bit_15", "15"}
        };

        //控制操作
        public static string[,] ControlResponse =
        {
            {   "Bit_0", "OK"},
            {   "Bit_1", "成功"},
            {   "Bit_2", "失败"},
            {   "Bit_3", "权限不够"},
            {   "Bit_4", "地址超范围"},
            {   "Bit_5", "电池类型错误"},
            {   "Bit_6", "电流信息错误"},
            {   "Bit_7", "固件不匹配"},
            {   "Bit_8", "8"},
            {   "Bit_9", "9"},
            {   "Bit_10", "10"},
            {   "Bit_11", "11"},
            {   "Bit_12", "12"},
            {   "Bit_13", "13"},
            {   "Bit_14", "14"},
            {   "Bit_15", "15"}

        };

    //事件类型
    public static string[,] SyslogEventType =
        {
            {   "Bit_1", "电池类型未设置"},
            {   "Bit_2", "单体过压保护"},
            {   "Bit_3", "单体过压恢复"},
            {   "Bit_4", "单体2级过压保护"},
            {   "Bit_5", "单体2级过压恢复"},
            {   "Bit_6", "总压过压保护"},
            {   "Bit_7", "总压过压恢复"},
            {   "Bit_8", "单体欠压保护"},
            {   "Bit_9", "单体欠压恢复"},
            {   "Bit_10", "单体2级欠压保护"},
            {   "Bit_11", "单体2级欠压恢复"},
            {   "Bit_12", "总压欠压保护"},
            {   "Bit_13", "总压欠压恢复"},
            {   "Bit_14", "单体压差保护"},
            {   "Bit_15", "单体压差恢复"},
            {   "Bit_16", "电池高温充电保护"},
            {   "Bit_17", "电池高温充电恢复"},
            {   "Bit_18", "电池高温放电保护"},
            {   "Bit_19", "电池高温放电恢复"},
            {   "Bit_20", "MOS高温保护"},
            {   "Bit_21", "MOS高温恢复"},
            {   "Bit_22", "电池低温充电保护"},
            {   "Bit_23", "电池低温充电恢复"},
            {   "Bit_24", "电池低温放电保护"},
            {   "Bit_25", "电池低温放电恢复"},
            {   "Bit_26", "充电过流保护"},
            {   "Bit_27", "充电过流恢复"},
            {   "Bit_28", "放电过流保护"},
            {   "Bit_29", "放电过流恢复"},
            {   "Bit_30", "放电二级过流保护"},
            {   "Bit_31", "放电二级过流恢复"},
            {   "Bit_32", "短路保护"},
            {   "Bit_33", "短路恢复"},
            {   "Bit_34", "控制放电开关1"},
            {   "Bit_35", "控制放电开关2"},
            {   "Bit_36", "控制放电开关3"},
            {   "Bit_37", "控制放电开关4"},
            {   "Bit_38", "控制充电开关1"},
            {   "Bit_39", "控制充电开关2"},
            {   "Bit_40", "控制充电开关3"},
            {   "Bit_41", "控制充电开关4"},
            {   "Bit_42", "均衡线掉串"},
            {   "Bit_43", "电流异常"},
            {   "Bit_44", "放电MOS异常"},
            {   "Bit_45", "充电MOS异常"},
            {   "Bit_46", "内部通信异常"},
            {   "Bit_47", "单体过压告警"},
            {   "Bit_48", "单体欠压告警"},
            {   "Bit_49", "单体压差告警"},
            {   "Bit_50", "总压过压告警"},
            {   "Bit_51", "总压欠压告警"},
            {   "Bit_52", "电池高温充电告警"},
            {   "Bit_53", "电池高温放电告警"},
            {   "Bit_54", "电池低温充电告警"},
            {   "Bit_55", "电池低温放电告警"},
            {   "Bit_56", "MOS高温告警"},
            {   "Bit_57", "充电过流告警"},
            {   "Bit_58", "放电过流告警"},
            {   "Bit_59", "SOC一级告警"},
            {   "Bit_60", "SOC二级告警"},
            {   "Bit_61", "单体效验异常"},
            {   "Bit_62", "总压单体异常"},
            {   "Bit_63", "预充失败"},
            {   "Bit_64", "电池充满"},
            {   "Bit_65", "电池充电中"},
            {   "Bit_66", "电池放电中"},
            {   "Bit_67", "充电器连接C"},
            {   "Bit_68", "充电器连接R"},
            {   "Bit_69", "充电器连接S"},
            {   "Bit_70", "充电MOS开"},
            {   "Bit_71", "放电MOS开"},
            {   "Bit_72", "均衡开"},
            {   "Bit_73", "进入待机"},
            {   "Bit_74", "均衡极限"},
            {   "Bit_75", "均衡压差"},
            {   "Bit_76", "自动均衡"},
            {   "Bit_77", "均衡过温"},
            {   "Bit_78", "复位BMS"},
            {   "Bit_79", "升级APP"},
            {   "Bit_80", "升级BOOT"},
            {   "Bit_81", "关闭电源"},
            {   "Bit_82", "BMS启动"},
            {   "Bit_83", "充电结束"},
            {   "Bit_84", "84"},
            {   "Bit_85", "85"},
            {   "Bit_86", "86"},
            {   "Bit_87", "87"},
            {   "Bit_88", "88"},
            {   "Bit_89", "89"},
            {   "Bit_90", "90"},
            {   "Bit_91", "91"},
            {   "Bit_92", "92"},
            {   "Bit_93", "93"},
            {   "Bit_94", "94"},
            {   "Bit_95", "95"},
            {   "Bit_96", "96"},
            {   "Bit_97", "97"},
            {   "Bit_98", "98"},
            {   "Bit_99", "99"},

        };


        //日志解析
        public static string[,,] SyslogDataItem =
        {
            { {    "Bit_1","总压","1000"}},
            { {    "Bit_2","电流","10"}},
            { {    "Bit_3","SOC","1"}},
            { {    "Bit_4","功率温度","1"}},
            { {    "Bit_5","均衡温度","1"}},
            { {    "Bit_6","最大电池温度","1"}},
            { {    "Bit_7","最小电池温度","1"}},
            { {    "Bit_8","温度最大位置","1"}},
            { {    "Bit_9","温度最小位置","1"}},
            { {    "Bit_10","最大单体电压","1000"}},
            { {    "Bit_11","最大单体位置","1"}},
            { {    "Bit_12","最小单体电压","1000"}},
            { {    "Bit_13","最小单体位置","1"}},
            { {    "Bit_14","平均单体电压","1000"}},
            { {    "Bit_15","单体压差","1000"}},
            { {    "Bit_16","有效电池数","1"}},
            { {    "Bit_17","CV","1000"}},
            { {    "Bit_18","DV","1000"}},
            { {    "Bit_19","DSV","1"}},
            { {    "Bit_20","充电MOS状态","1"}},
            { {    "Bit_21","放电MOS状态","1"}},
            { {    "Bit_22","数值1","1"}},
            { {    "Bit_23","数值2","1"}},
            { {    "Bit_24","短路触发次数","1"}},
            { {    "Bit_25","关机原因","1"}},
            { {    "Bit_26","重启原因","1"}},
            { {    "Bit_27","充电时间","1"}},
            { {    "Bit_28","最大充电电流","1"}},
            { {    "Bit_29","29","1"}},
            { {    "Bit_30","30","1"}},
            { {    "Bit_31","31","1"}},
            { {    "Bit_32","32","1"}},
            { {    "Bit_33","33","1"}},
            { {    "Bit_34","34","1"}},
            { {    "Bit_35","35","1"}},
            { {    "Bit_36","36","1"}},
            { {    "Bit_37","37","1"}},
            { {    "Bit_38","38","1"}},
            { {    "Bit_39","39","1"}},
            { {    "Bit_40","40","1"}},
            { {    "Bit_41","41","1"}},
            { {    "Bit_42","42","1"}},
            { {    "Bit_43","43","1"}},
            { {    "Bit_44","44","1"}},
            { {    "Bit_45","45","1"}},
            { {    "Bit_46","46","1"}},
            { {    "Bit_47","47","1"}},
            { {    "Bit_48","48","1"}},
            { {    "Bit_49","49","1"}},
            { {    "Bit_50","50","1"}},
            { {    "Bit_51","51","1"}},
            { {    "Bit_52","52","1"}},
            { {    "Bit_53","53","1"}},
            { {    "Bit_54","54","1"}},
            { {    "Bit_55","55","1"}},
            { {    "Bit_56","56","1"}},
            { {    "Bit_57","67","1"}},
            { {    "Bit_58","58","1"}},
            { {    "Bit_59","59","1"}},
            { {    "Bit_60","60","1"}},
            { {    "Bit_61","61","1"}},
            { {    "Bit_62","62","1"}},
            { {    "Bit_63","63","1"}},
        };

        //电池类型
        public static Dictionary<int, string> BatteryType = new Dictionary<int, string>
        {
            { 0xFAF1, "三元"},
            { 0xFAF2, "铁锂"},
            { 0xFAF3, "钛锂"},
            { 0xFAF4, "用户"},
            { 0xFAF5, "无"}
        };//电池类型

        //电池工作模式
        public static string[,] BatteryState =
        {
                {   "Bit_0", "无"},
                {   "Bit_1", "静止"},
                {   "Bit_2", "充电"},
                {   "Bit_3", "待机"},
                {   "Bit_4", "放电"},
                {   "Bit_5", "异常"},
                {   "Bit_6", "6"},
                {   "Bit_7", "7"},
                {   "Bit_8", "8"},
                {   "Bit_9", "9"},
                {   "Bit_10", "10"},
                {   "Bit_11", "11"},
                {   "Bit_12", "12"},
                {   "Bit_13", "13"},
                {   "Bit_14", "14"},
                {   "Bit_15", "15"}
        };

        //错误类型
        public static Dictionary<int, string> ErrorType = new Dictionary<int, string>
        {
            {0, "正常"},
            {1, "权限不够"},
            {2, "小于最小值"},
            {3, "大于最大值"},
            {4, "地址超限"},
            {5, "密码错误"},
            {6, "BMS固件升级成功"},
            {7, "GPRS 固件升级成功"},
            {8, "BMS固件升级失败"},
            {9, "GPRS固件升级失败"},
            {10, "设置成功"},
            {11, "读取成功"},
            {12, "未知" },
            {13,"未知" },
            {14,"未知" },
            {15,"未知" },
            {16, "BOOT固件升级成功" },
            {17, "固件不匹配" },

        };//错误类型
    }

}
