/*
 * Holds a loan request's mail template values as strings, with English and Arabic variants of each
 * name side by side.
 */
namespace Models.WorkFlow
{
    /// <summary>
    /// The values a loan request mail template can show.
    /// </summary>
    public class LoanRequestFields
    {
        public string EmployeeName { get; set; }
        public string EmployeeNameAr { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentNameAr { get; set; }
        public string SectionName { get; set; }
        public string SectionNameAr { get; set; }
        public string RequestDate { get; set; }
        public string SignatoryName { get; set; }
        public string SignatoryNameAr { get; set; }
        public string ReceiverUserNameAr { get; set; }
        public string ReceiverUserNameEn { get; set; }
        /// <summary>
        /// Amount and NumberOfInstallment are strings, so any number formatting must happen before
        /// they are set.
        /// </summary>
        public string Amount { get; set; }
        public string NumberOfInstallment { get; set; }
        public string Notes { get; set; }
        public string SignatureLink { get; set; }
    }
}
