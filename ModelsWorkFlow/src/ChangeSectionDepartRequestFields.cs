/*
 * Holds the text a change section or department mail template fills in: signatory and receiver
 * names, and old and new division and department names, mostly as English and Arabic pairs.
 */
namespace Models.WorkFlow
{
    /// <summary>
    /// The values a change section/department request mail template can show.
    /// </summary>
    public class ChangeSectionDepartRequestFields
    {
        public string SignatoryName { get; set; }
        public string SignatoryNameAr { get; set; }
        public string ReceiverUserNameAr { get; set; }
        public string ReceiverUserNameEn { get; set; }
        /// <summary>
        /// The request date is a string here, so a date must be rendered to text before it is set.
        /// </summary>
        public string RequestDate { get; set; }
        public string OldDivisionEn { get; set; }
        public string OldDivisionAr { get; set; }
        public string NewDivisionEn { get; set; }
        public string NewDivisionAr { get; set; }
        public string OldDepartmentEn { get; set; }
        public string OldDepartmentAr { get; set; }
        public string NewDepartmentEn { get; set; }
        public string NewDepartmentAr { get; set; }
        public string SectionNameEn { get; set; }
        public string SectionNameAr { get; set; }
    }
}
