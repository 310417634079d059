namespace Models.Common
{
    /// <summary>
    /// Keys of the ConfigParameter rows the request screens read through CommonHelper.GetConfigParameter.
    /// </summary>
    public static class SystemParameterCodes
    {
        public const string WFStartPeriodTransaction = CommonConfigParameters.WFStartPeriodTransaction;
        public const string WFDeleteSignatureAndAddInRequestModified = CommonConfigParameters.WFDeleteSignatureAndAddInRequestModified;
        public const string WFCheckEligibilityBeforeCompensationRequest = "WFCheckEligibilityBeforeCompensationRequest";
        public const string WFCheckDayOffDependOn = "WFCheckDayOffDependOn";
    }
}
