/*
 * Search filter for appraisal elements that extends QuickSearchModel with optional section,
 * category, position, employee and element-type values.
 */
using System.Collections.Generic;
using Models.Base;

namespace Models.Appraisal
{
    public class AppraisalElementSearch : QuickSearchModel
    {
        public string SrchSectionCode { get; set; }
        public int? SrchAppraisalCategoryCode { get; set; }
        public string SrchPositionCode { get; set; }
        public int? SrchEmployeeCode { get; set; }
        public int? SrchElementTypeCode { get; set; }
        /// <summary>
        /// Not initialized here, so it is null until a caller assigns a list.
        /// </summary>
        public List<int> UserEmployees { get; set; }
        public int UserCode { get; set; }
    }
}
