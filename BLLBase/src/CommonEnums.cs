namespace BLL.Base
{
    /// <summary>
    /// Small code lists shared by the screens.
    /// </summary>
    public static class CommonEnums
    {
        /// <summary>
        /// Approval state of a request or a signature, as stored in DepartmentApproval,
        /// HRApproval and Approved.
        /// </summary>
        public enum OperationStatusCode
        {
            Pending = 0,
            Approved = 1
        }

        /// <summary>
        /// How the communication statistics are exported: the report as PDF, or its chart.
        /// </summary>
        public enum AdminCommExportType
        {
            PDF = 1,
            Chart = 2
        }
    }
}
