using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class NewHireRequestFilesModel
    {
        public bool IsSelected { get; set; }
        public int NewHireRequestCode { get; set; }
        public bool IsMandatory { get; set; }
        public int DocumentsTypeCode { get; set; } //#guess
        public string DocumentsTypeName { get; set; } //#guess
        public string FileName { get; set; } //#guess
        public int NewHireRequestFileCode { get; set; } //#guess
    }
}
