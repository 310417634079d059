/*
 * A file name attached to a request; RequestId is read together with RequestTypeCode to find which
 * kind of request it belongs to.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_RequestsFile
    {
        public int RequestId { get; set; }
        public int RequestTypeCode { get; set; }
        public string FileName { get; set; }
        public int RequestFileCode { get; set; }
    }
}
