/*
 * Describes an employee's stored file: its document type, owning employee, name, extension,
 * description and optional page number.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class DocumentDto
    {
        public int DocumentTypeCode { get; set; }
        public int EmployeeCode { get; set; }
        public string FileDescription { get; set; }
        /// <summary>
        /// Read-only alias with no setter of its own, so it always returns whatever FileDescription
        /// holds.
        /// </summary>
        public string FileDesc => FileDescription;
        public string FileExtension { get; set; }
        public string FileName { get; set; }
        public int? PageNumber { get; set; }
    }
}
