using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class ApiCasualRequestSignatureModel
    {
        public int Approved { get; set; }
        public int StepNumber { get; set; }
        public int CasualRequestSignatureCode { get; set; }
        public int CasualRequestCode { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
        public int UserCode { get; set; }
        public int RequestTypeCode { get; set; }

        /// <summary>
        /// Stamps the signature with the signing user, the request type and the client date and time before it is saved.
        /// </summary>
        public void SetFactorBeforeSaveSig(DateTime clientDateTime, string clientHijriDate, int userCode, int requestTypeCode)
        {
            SignatureDate = clientDateTime;
            SignatureDateHijri = clientHijriDate;
            SignatureTime = clientDateTime.ToString("HH:mm:ss");
            UserCode = userCode;
            RequestTypeCode = requestTypeCode;
        }
    }
}
