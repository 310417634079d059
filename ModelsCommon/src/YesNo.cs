namespace Models.Common
{
    /// <summary>
    /// A yes/no value as stored in the approval and active columns: none yet (0), yes (1), no (2).
    /// </summary>
    public static class YesNo
    {
        public const int None = 0;
        public const int Yes = 1;
        public const int No = 2;
    }
}
