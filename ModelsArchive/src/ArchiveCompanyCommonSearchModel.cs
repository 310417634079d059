/*
 * Search filter extending QuickSearchModel with optional country, city, project and request-date
 * criteria, plus six on/off flags over request and upload states.
 */
using Models.Base;
using System;

namespace Models.Archive
{
    public class ArchiveCompanyCommonSearchModel : QuickSearchModel
    {        
        public int? SerchCountryCode { get; set; }       
        public int? SerchCityCode { get; set; }
        public int? SerchProjectCode { get; set; }
        public DateTime? SerchRequestDate { get; set; }
        /// <summary>
        /// Each flag defaults to false when not set.
        /// </summary>
        public bool RequestPending { get; set; }
        public bool RequestAccepted { get; set; }
        public bool RequestRefused { get; set; }
        public bool UploadePending { get; set; }
        public bool UploadeAccepted { get; set; }
        public bool UploadeRefused { get; set; }
    }
}
