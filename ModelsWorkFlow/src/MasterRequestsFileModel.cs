/*
 * Names one file attached to a master request, with its file type, its own code and a nullable
 * request code.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class MasterRequestsFileModel
    {
        public string FileName { get; set; }
        public int FileType { get; set; }
        public int? MasterRequestCode { get; set; }
        public int MasterRequestFileCode { get; set; }
    }
}
