/*
 * A file attached to a master request, sent as its name together with its content held as text in
 * Filebase64.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class ApiMasterRequestsFileModel
    {
        public string FileName { get; set; }
        public string Filebase64 { get; set; }

    }
}
