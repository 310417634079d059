/*
 * Holds three property-only types: a row of request details with status bytes and an action flag,
 * a request code paired with a status byte, and a request code bundled with a project document
 * detail and a list of request files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Models.Archive
{
    public class ApproveDocumentGridModel
    {
        public int RequestDocumentCode { get; set; }
        public string SerialNo { get; set; }
        public string DocumentName { get; set; }
        public string Description { get; set; }
        public string ProjectName { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// The format applies in edit mode as well, so the date shows as year-month-day with no
        /// time part in both places.
        /// </summary>
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        public DateTime RequestDate { get; set; }
        public byte RequestStatus { get; set; }
        public byte? UploadeStatus { get; set; }
        public int ProjectDocumentCode { get; set; }
        public bool NeedAction { get; set; }
    }

    public class ApproveDocumentModel
    {
        public int RequestDocumentCode { get; set; }
        public byte ApproveStatus { get; set; }
    }
    
    public class ApproveDocumentCustomDataModel
    {
        public int RequestDocumentCode { get; set; }
        public ProjectDocumentDetailModel ProjectDocumentDetail { get; set; }
        public List<RequestDocumentFileModel> RequestDocumentFiles { get; set; }
    }

}
