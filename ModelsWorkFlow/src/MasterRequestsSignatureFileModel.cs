/*
 * Names one file on a master request signature by its file name only.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class MasterRequestsSignatureFileModel
    {
        public string FileName { get; set; }
    }
}
