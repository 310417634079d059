using System;
using System.Collections.Generic;
using Models.Personal;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The finger print request a signer opens: the request with its signatures, its type, its employee,
    /// whether the track is ordered, how many requests the employee filed in the month and whether a
    /// comment is needed on approval or refusal.
    /// </summary>
    public class FingerPrintTotalDetailsModelForFront
    {
        public ApiFingerPrintRequestModel FingerPrintNavigation { get; set; }
        public FingerPrintTypeModel FingerPrintTypeNavigation { get; set; }
        public bool IsOrderTrack { get; set; }
        public EmployeeModel EmployeeInfo { get; set; }
        public int RequestNumPerMonth { get; set; }
        public bool SignatureApprovedCommentMandatory { get; set; }
        public bool SignatureRefusedComentMandatory { get; set; }
    }
}
