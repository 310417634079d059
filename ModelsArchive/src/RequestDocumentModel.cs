/*
 * Holds the shapes of a document request: a grid row with status bytes and an upload flag, a save
 * payload of files plus a send-to-manager flag, a file with raw bytes tied to both a request and a
 * project document, and a request with its files and a multiple-upload flag.
 */
using System;
using System.Collections.Generic;
using Models.Base;
using System.ComponentModel.DataAnnotations;

namespace Models.Archive
{
    public class RequestDocumentGridModel
    {
        public int RequestDocumentCode { get; set; }
        public string SerialNo { get; set; }
        public string DocumentName { get; set; }
        public string Description { get; set; }
        public string ProjectName { get; set; }

        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        public DateTime RequestDate { get; set; }
        public byte RequestStatus { get; set; }
        /// <summary>
        /// UploadeStatus is nullable, unlike RequestStatus, so a row can have no upload status.
        /// </summary>
        public byte? UploadeStatus { get; set; }
        public bool CanUploadeFile { get; set; }
    }

    public class RequestDocumentSaveModel
    {
        public bool SendToManager { get; set; }
        public List<RequestDocumentFileModel> RequestDocumentFiles { get; set; }
    }

    public class RequestDocumentFileModel
    {
        public int RequestDocumentCode { get; set; }
        public int ProjectDocumentCode { get; set; }
        public string FileName { get; set; }
        public string Extention { get; set; }
        public byte[] Content { get; set; }
        public string FileDescription { get; set; }
    }

    public class RequestDocumentCustomDataModel
    {
        public int RequestDocumentCode { get; set; }
        public int ProjectDocumentCode { get; set; }
        /// <summary>
        /// Carried alongside the files; these models enforce nothing with it.
        /// </summary>
        public bool AllowMultipleFileUploads { get; set; }
        public List<RequestDocumentFileModel> RequestDocumentFiles { get; set; }
    }
}
