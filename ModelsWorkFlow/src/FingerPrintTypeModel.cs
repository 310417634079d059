using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class FingerPrintTypeModel
    {
        public int? FingerPrintTypeCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public int RequestMaxNumberInMonth { get; set; }
        public int? RequestMaxNumberPeDay { get; set; }
        public bool FingerPrintByProject { get; set; }
        /// <summary>
        /// The sections the type is limited to; the form binds their codes as a list and as a comma-joined string.
        /// </summary>
        public List<FingerPrintTypeSectionModel> FingerPrintTypeSectionNavigation { get; set; } = new List<FingerPrintTypeSectionModel>();
        public List<string> RelatedSections { get; set; }
        public string SectionCodes { get; set; }
    }
}
