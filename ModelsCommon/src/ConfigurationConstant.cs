namespace Models.Common
{
    /// <summary>
    /// Keys of ConfigParameter rows.
    /// </summary>
    public static class ConfigurationConstant
    {
        /// <summary>
        /// "true" when saving an employee delegation adds a delegation request to the workflow,
        /// and the delegation comes into force only when that request is approved.
        /// </summary>
        public const string WfAddRequestToWorkWithEmployeeDelegation = "WfAddRequestToWorkWithEmployeeDelegation";
    }
}
