/*
 * Holds Ant's nested firmware-upgrade status values: OK, ERR, Cancel and WAIT.
 */
namespace MelneBex
{
    public class Ant
    {
        /// <summary>
        /// 固件升级状态
        /// </summary>
        public enum Fireware_UpdStatus
        {
            OK,
            ERR,
            Cancel,
            WAIT
        }
    }
}
