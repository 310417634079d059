/*
 * Describes one document row of a new hire request: its codes, its document type, its file name
 * and whether it is selected or mandatory.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class NewHireRequestFilesModel
    {
        public bool IsSelected { get; set; }
        public int NewHireRequestCode { get; set; }
        public bool IsMandatory { get; set; }
        public int? DocumentsTypeCode { get; set; }
        public string DocumentsTypeName { get; set; }
        public string FileName { get; set; }
        public int NewHireRequestFileCode { get; set; }
    }
}
