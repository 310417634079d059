/*
 * Employee document record used for editing, where the type and employee codes are required, and
 * for display, where it carries file bytes, navigation objects, attachments and a nested list of
 * documents. NavigationAnchorTooltip turns the record into an HTML link that calls the page script
 * showArchiveFile.
 */
using Models.Archive.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Net;

namespace Models.Archive
{
    public class EmpDocumentModel
    {
        public Int32? DocumentCode { get; set; }
        public string StrdocumentCode { get; set; }

        [Display(ResourceType = typeof(EmpDocumentRes), Name = "DocumentTypeCodeLabel")]
        [Required(ErrorMessageResourceType = typeof(EmpDocumentRes), ErrorMessageResourceName = "DocumentTypeCodeRequired")]
        public Int32 DocumentTypeCode { get; set; }

        [Display(ResourceType = typeof(EmpDocumentRes), Name = "EmployeeCodeLabel")]
        [Required(ErrorMessageResourceType = typeof(EmpDocumentRes), ErrorMessageResourceName = "EmployeeCodeRequired")]
        public Int32 EmployeeCode { get; set; }

        [Display(ResourceType = typeof(EmpDocumentRes), Name = "FileDescriptionLabel")]
        public string FileDescription { get; set; }

        [Display(ResourceType = typeof(EmpDocumentRes), Name = "FilesLabel")]
        public string FileName { get; set; }

        public string FileExtension { get; set; }

        /// <summary>
        /// Raw file bytes; the other file members hold only metadata.
        /// </summary>
        public Byte[] Content { get; set; }

        public virtual EmpDocumentTypeModel DocumentType { get; set; }
        public virtual EmployeeModel Employee { get; set; }

        #region Dispaly properies
        public string DocumentTypeCodeString { get; set; }
        public int Key { get; set; }
        #endregion
        public string UrlFile { get; set; }
        public List<EmpAttachmentModel> Attachments { get; set; }
        /// <summary>
        /// Nested list of the same type, so one instance can carry a collection of documents.
        /// </summary>
        public List<EmpDocumentModel> EmpDocumentModelList { get; set; }

        public string NavigationAnchorTooltip
        {
            get
            {
                // A null DocumentCode renders as code=''. FileDescription is HTML-encoded, so text
                // such as a<b shows literally instead of becoming markup. With code 7 the tag
                // begins <a class='masterTooltip' code='7'.
                return "<a class='masterTooltip' code='" + DocumentCode.ToString() + "' style='cursor: pointer;' onclick='showArchiveFile(event)'>"
                    + WebUtility.HtmlEncode(FileDescription) + "</a>";
            }
        }

    }
}
