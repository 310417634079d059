namespace DALTATO.Integration.Api
{
    /// <summary>
    /// Controller names of the work-flow back end that paths are built on.
    /// </summary>
    public static class ApiActions
    {
        public const string FollowRequest = "FollowRequest";
        public const string StoreTransactionRequest = "StoreTransactionRequest";
        public const string EmployeeRuleFilter = "EmployeeRuleFilter";
        public const string RequestTypeClosingException = "RequestTypeClosingException";
        public const string OnboardingChecklistType = "OnboardingChecklistType";
        public const string ChangeRequestsSignatures = "ChangeRequestsSignatures";
        public const string FingerAreaEmployeeRequest = "FingerAreaEmployeeRequest";
    }
}
