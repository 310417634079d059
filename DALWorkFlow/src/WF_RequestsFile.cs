namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_RequestsFile
    {
        public int RequestId { get; set; }
        public int RequestTypeCode { get; set; } //#lit
        public string FileName { get; set; } //#guess
        public int RequestFileCode { get; set; } //#guess
    }
}
