/*
 * Every value is a string, with names as a plain and an Ar form.
 */
namespace Models.WorkFlow
{
    /// <summary>
    /// The values a deleted request mail template can show.
    /// </summary>
    public class DeletedRequestFields
    {
        /// <summary>
        /// Only one date form, with no En variant.
        /// </summary>
        public string RequestDate { get; set; }
        public string EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeNameAr { get; set; }
        public string PositionName { get; set; }
        public string PositionNameAr { get; set; }
        public string DepartmentNameAr { get; set; }
        public string DepartmentName { get; set; }
        public string SectionName { get; set; }
        public string SectionNameAr { get; set; }
        /// <summary>
        /// The request type reverses the pattern: the plain RequestTypeName pairs with
        /// RequestTypeNameEn.
        /// </summary>
        public string RequestTypeNameEn { get; set; }
        public string RequestTypeName { get; set; }
    }
}
