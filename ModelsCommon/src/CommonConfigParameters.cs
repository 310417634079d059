namespace Models.Common
{
    /// <summary>
    /// Keys of the ConfigParameter rows read by several modules.
    /// </summary>
    public static class CommonConfigParameters
    {
        public const string WFStartPeriodTransaction = "WFStartPeriodTransaction";
        public const string WFDeleteSignatureAndAddInRequestModified = "WFDeleteSignatureAndAddInRequestModified";
    }
}
