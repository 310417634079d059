/*
 * One signature step on a master request, as the signature screens read and post it: the decision,
 * turn and step number, the comment, the Gregorian and Hijri date and time of signing, and
 * attached files. UpdateRequestExtraProperty carries request values the signer may change while
 * signing. CreateFactory builds the step from its two codes, and SetFactorBeforeSaveSig stamps it
 * just before it is saved.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class ApiMasterRequestsSignatureModel
    {
        /// <summary>
        /// A byte here, while the casual, penalty and finger print signature models hold Approved
        /// as an int.
        /// </summary>
        public byte Approved { get; set; }
        public int Turn { get; set; }
        public int MasterRequestCode { get; set; }
        public int MasterRequestSignatureCode { get; set; }
        public string SignatureComment { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
        public int UserCode { get; set; }
        public int RequestTypeCode { get; set; }
        public int StepNumber { get; set; }
        public bool IsRecommandOnly { get; set; }
        public string SignatureCommentInverse { get; set; }
        public ApiMasterRequestsModel MasterRequestCodeNavigation { get; set; }
        public List<MasterRequestsSignatureFileModel> MasterRequestsSignatureFiles { get; set; }
        public ApiUpdateRequestExtraPropertyModel UpdateRequestExtraProperty { get; set; }
        public bool HasAzureDevOpsWorkItemId { get; set; }
        public bool IsShowReopenButtonInActionWindow { get; set; }

        /// <summary>
        /// The signature step <paramref name="signatureId"/> of request <paramref name="requestId"/>, as the screens open it.
        /// </summary>
        public static ApiMasterRequestsSignatureModel CreateFactory(int signatureId, int requestId)
        {
            // Every other field keeps its default, such as Approved 0 and UserCode 0, until
            // SetFactorBeforeSaveSig or the caller fills it.
            return new ApiMasterRequestsSignatureModel { MasterRequestSignatureCode = signatureId, MasterRequestCode = requestId };
        }

        /// <summary>
        /// Stamps the signature with the signing user, the request type and the client date and time before it is saved.
        /// </summary>
        public void SetFactorBeforeSaveSig(DateTime clientDateTime, string clientHijriDate, int userCode, int requestTypeCode)
        {
            SignatureDate = clientDateTime;
            SignatureDateHijri = clientHijriDate;
            // The time is kept as separate 24-hour text, for example 14:05:09 for 2:05:09 pm,
            // while SignatureDate keeps the whole DateTime.
            SignatureTime = clientDateTime.ToString("HH:mm:ss");
            UserCode = userCode;
            RequestTypeCode = requestTypeCode;
        }
    }
}
