/*
 * Every value is a string, so dates and the day count arrive already formatted as text; names come
 * as a plain and an Ar form.
 */
namespace Models.WorkFlow
{
    /// <summary>
    /// The values a combined vacations request mail template can show.
    /// </summary>
    public class CombinedVacationsRequestFields
    {
        public string VacationTypeNameAr { get; set; }
        public string VacationTypeName { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeNameAr { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentNameAr { get; set; }
        public string SectionName { get; set; }
        public string SectionNameAr { get; set; }
        /// <summary>
        /// Dates pair the other way: a plain form and an En form, spelled FromDateEN and ToDateEn
        /// for the range.
        /// </summary>
        public string RequestDate { get; set; }
        public string RequestDateEn { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string FromDateEN { get; set; }
        public string ToDateEn { get; set; }
        public string DaysCount { get; set; }
        public string PositionName { get; set; }
        public string PositionNameAr { get; set; }
        public string EmployeeCode { get; set; }
        public string SignatoryName { get; set; }
        public string SignatoryNameAr { get; set; }
        /// <summary>
        /// The receiver name has only Ar and En forms, with no plain one.
        /// </summary>
        public string ReceiverUserNameAr { get; set; }
        public string ReceiverUserNameEn { get; set; }
        public string SignatureLink { get; set; }
    }
}
