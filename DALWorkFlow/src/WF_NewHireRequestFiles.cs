namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_NewHireRequestFiles
    {
        public int? NewHireRequestCode { get; set; }
        public int DocumentsTypeCode { get; set; } //#guess
        public string FileName { get; set; }
        public int NewHireRequestFileCode { get; set; } //#lit
    }
}
