/*
 * File entry for an employee document's attachment list. It holds code, description, name and
 * extension, but no file content.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Models.Archive
{
    public class EmpAttachmentModel
    {
        public Int32? DocumentCode { get; set; }
        public string FileDescription { get; set; }
        public string FileName { get; set; }
        public string FileExtension { get; set; }
    }
}
