using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ClientRequestsDto
{
    public class ApiClientMasterRequestsSignatureModel
    {
        public int Approved { get; set; }
        public int MasterRequestCode { get; set; }
        public int StepNumber { get; set; }
        public int MasterRequestSignatureCode { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
        public int UserCode { get; set; }
        public int RequestTypeCode { get; set; }

        /// <summary>
        /// The signature step <paramref name="MasterRequestSignatureCode"/> of client request <paramref name="MasterRequestCode"/>.
        /// </summary>
        public static ApiClientMasterRequestsSignatureModel CreateFactory(int MasterRequestSignatureCode, int MasterRequestCode)
        {
            return new ApiClientMasterRequestsSignatureModel { MasterRequestSignatureCode = MasterRequestSignatureCode, MasterRequestCode = MasterRequestCode };
        }

        /// <summary>
        /// Stamps the signature with the signing user, the request type and the client date and time before it is saved.
        /// </summary>
        public void SetFactorBeforeSaveSig(DateTime SignatureDate, string SignatureHijriDate, int SignedBy, int _RequestTypeInt)
        {
            this.SignatureDate = SignatureDate;
            SignatureDateHijri = SignatureHijriDate;
            SignatureTime = SignatureDate.ToString("HH:mm:ss");
            UserCode = SignedBy;
            RequestTypeCode = _RequestTypeInt;
        }
    }
}
