namespace MelneBex.model
{
    /// <summary>
    /// A parameter-read reply: the words read from the board's parameter store.
    /// </summary>
    public class Pack_ParamInfo
    {
        /// <summary>
        /// 2 when the reply was a parameter reply, 0 otherwise.
        /// </summary>
        public int MsgType { get; set; }

        /// <summary>
        /// Word index of the first word (byte address / 2).
        /// </summary>
        public int StartPoint { get; set; }

        /// <summary>
        /// Count of words in MsgData.
        /// </summary>
        public int DataCnt { get; set; }

        public ushort[] MsgData { get; set; }
    }
}
