/*
 * Ties a stored file name and file code to a request id and request type code.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class RequestsFileModel
    {
        public string FileName { get; set; }
        public int RequestFileCode { get; set; }
        public long RequestId { get; set; }
        public int RequestTypeCode { get; set; }
    }
}
