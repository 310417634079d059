/*
 * Records a file name and document type for a new-hire request. NewHireRequestCode is nullable, so
 * a row may exist with no request.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_NewHireRequestFiles
    {
        public Nullable<int> NewHireRequestCode { get; set; }
        public int DocumentsTypeCode { get; set; }
        public string FileName { get; set; }
        public int NewHireRequestFileCode { get; set; }
    }
}
