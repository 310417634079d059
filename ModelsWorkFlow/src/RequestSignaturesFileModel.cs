/*
 * Ties a file name to the signature it belongs to, with that signature's step number and signer.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class RequestSignaturesFileModel
    {
        public long SignatureId { get; set; }
        public int StepNumber { get; set; }
        public string SigUserName { get; set; }
        public string FileName { get; set; }
    }
}
