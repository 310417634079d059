namespace Models.AdminComm
{
    /// <summary>
    /// Codes the outgoing correspondence screen compares with: the administrative communication
    /// mode (AppSettings.ACMode; Mode2 is the mode 26 of ACMode) and the status of a correspondence.
    /// </summary>
    public static class EnumDefine
    {
        public enum AC_Mode_Type
        {
            Mode2 = 26,
            Mode3 = 3 // value not given by the first commit
        }

        public enum TransactionStatusType
        {
            Temporary = 1, // value not given by the first commit
            Rejected = 3, // value not given by the first commit
            New = 5 // value not given by the first commit
        }
    }
}
