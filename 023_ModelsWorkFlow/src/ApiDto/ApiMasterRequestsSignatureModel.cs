using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class ApiMasterRequestsSignatureModel
    {
        public byte Approved { get; set; }
        public int Turn { get; set; }
        public int MasterRequestCode { get; set; }
        public int MasterRequestSignatureCode { get; set; }
        public string SignatureComment { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
    }
}
