namespace QsmClientLibrary
{
    /// <summary>
    /// Result codes that the operations report besides the server's own QsmError codes.
    /// </summary>
    public class QsmStatus
    {
        public const int OK = 0;
        public const int NG = -1;
        public const int ERR_NOT_LICENSED = QsmError.NO_USABLE_APL;
        public const int ERR_MAINTENANCE = QsmError.SYSTEM_ERROR;
    }
}
