/*
 * Holds only strings, so RequestDate, TotalMinutes and TotalHours must already be formatted as
 * text when the template values are filled.
 */
namespace Models.WorkFlow
{
    /// <summary>
    /// The values a over time request mail template can show.
    /// </summary>
    public class OverTimeRequestFields
    {
        public string RequestDate { get; set; }
        public string EventLocation { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// Each signatory, receiver, employee, department and section name comes as a pair, the
        /// second member ending in Ar or En, while SignatureLink and Comment stand alone.
        /// </summary>
        public string SignatoryName { get; set; }
        public string SignatoryNameAr { get; set; }
        public string ReceiverUserNameEn { get; set; }
        public string ReceiverUserNameAr { get; set; }
        public string SignatureLink { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeNameAr { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentNameAr { get; set; }
        public string SectionName { get; set; }
        public string SectionNameAr { get; set; }
        public string TotalMinutes { get; set; }
        public string TotalHours { get; set; }
    }
}
