/*
 * Holds every value as text, including dates, times and the minute total, so any formatting has to
 * happen before the values are set. Most labels come in paired plain and Ar forms, while the
 * receiver's name comes in Ar and En forms. Nothing is computed or checked here.
 */
namespace Models.WorkFlow
{
    /// <summary>
    /// The values a permission request mail template can show.
    /// </summary>
    public class PermissionRequestFields
    {
        public string PermissionTypeNameAr { get; set; }
        public string PermissionTypeName { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeNameAr { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentNameAr { get; set; }
        public string SectionName { get; set; }
        public string SectionNameAr { get; set; }
        public string RequestDate { get; set; }
        /// <summary>
        /// PermissionDate and PermissionDateEn are separate strings, so the two date forms are
        /// filled independently.
        /// </summary>
        public string PermissionDate { get; set; }
        public string PermissionDateEn { get; set; }
        public string FromTime { get; set; }
        public string ToTime { get; set; }
        /// <summary>
        /// Text here, while PermissionRequestModel holds TotalMinutes as an int?.
        /// </summary>
        public string TotalMinutes { get; set; }
        public string PositionName { get; set; }
        public string PositionNameAr { get; set; }
        public string EmployeeCode { get; set; }
        public string SignatoryName { get; set; }
        public string SignatoryNameAr { get; set; }
        public string ReceiverUserNameAr { get; set; }
        public string ReceiverUserNameEn { get; set; }
        /// <summary>
        /// Holds the link as a plain string. It is not built or validated here.
        /// </summary>
        public string SignatureLink { get; set; }
    }
}
