/*
 * Holds one signature on a new employees request and implements IAuditModel. Its one method stamps
 * the signer, the request type and the client date and time, and should be called before the
 * signature is saved.
 */
using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class NewEmployeesRequestSignatureModel : IAuditModel
    {
        public byte Approved { get; set; }
        public int NewEmployeesRequestCode { get; set; }
        public int NewEmployeesRequestSignatureCode { get; set; }
        public int UserCode { get; set; }
        public string ApprovalName { get; set; }
        public string SignatureComment { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
        public int? Turn { get; set; }
        public string SignatureCommentInverse { get; set; }
        public string UserName { get; set; }
        public int StepNumber { get; set; }
        public bool IsOverloadBudget { get; set; }
        public int RequestTypeCode { get; set; }

        /// <summary>
        /// Stamps the signature with the signing user, the request type and the client date and time before it is saved.
        /// </summary>
        public void SetFactorBeforeSaveSig(DateTime clientDateTime, string clientHijriDate, int userCode, int requestTypeCode)
        {
            // SignatureDate keeps the full client DateTime, while SignatureTime below keeps only
            // its time of day; for example, an afternoon value gives 14:05:09, because HH is the
            // 24-hour hour.
            SignatureDate = clientDateTime;
            SignatureDateHijri = clientHijriDate;
            // In a custom .NET format the ':' character is replaced by the culture's time
            // separator, so the saved text follows the current culture.
            SignatureTime = clientDateTime.ToString("HH:mm:ss");
            // This overwrites any earlier UserCode and RequestTypeCode, and the arguments are not
            // checked, so a zero userCode is stored as given.
            UserCode = userCode;
            RequestTypeCode = requestTypeCode;
        }
    }
}
