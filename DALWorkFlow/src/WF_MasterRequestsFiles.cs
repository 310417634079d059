/*
 * Records one file name attached to a master request, with an integer FileType and its own
 * MasterRequestFileCode.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_MasterRequestsFiles
    {
        public int MasterRequestCode { get; set; }
        public string FileName { get; set; }
        public int FileType { get; set; }
        public int MasterRequestFileCode { get; set; }
    }
}
