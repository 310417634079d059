namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_MasterRequestsFiles
    {
        public int MasterRequestCode { get; set; }
        public string FileName { get; set; } //#guess
        public int FileType { get; set; } //#guess
        public int MasterRequestFileCode { get; set; } //#guess
    }
}
