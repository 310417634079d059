/*
 * Carries one validated row of the finger-area upload template: an area's cost center, English and
 * Arabic names, short name, area code, optional project code and up to five longitude/latitude
 * points.
 */
namespace DAL.Base45
{
    /// <summary>
    /// One row of the finger-area upload template, after validation: points 1 to 3 are required,
    /// points 4 and 5 are optional.
    /// </summary>
    public class FingerAreasTemplateExcelDataUpload
    {
        public int SerialNo { get; set; }
        public string CostCenter { get; set; }
        public string FingerAreaNameEn { get; set; }
        public string FingerAreaNameAr { get; set; }
        /// <summary>
        /// Points 1 to 3 are plain doubles, so an unset value reads as 0, not null.
        /// </summary>
        public double Pointlongitude1 { get; set; }
        public double Pointlatitude1 { get; set; }
        public double Pointlongitude2 { get; set; }
        public double Pointlatitude2 { get; set; }
        public double Pointlongitude3 { get; set; }
        public double Pointlatitude3 { get; set; }
        /// <summary>
        /// These are nullable, so a row with only three points leaves points 4 and 5 null instead
        /// of 0.
        /// </summary>
        public double? Pointlongitude4 { get; set; }
        public double? Pointlatitude4 { get; set; }
        public double? Pointlongitude5 { get; set; }
        public double? Pointlatitude5 { get; set; }
        /// <summary>
        /// Nullable, so a row can carry no project code.
        /// </summary>
        public int? FingerAreaProjectsCode { get; set; }
        public string AreaCode { get; set; }
        public string ShortName { get; set; }
    }
}
