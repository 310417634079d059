/*
 * Carries a casual request between the work flow API and its screens: its codes, approval fields,
 * Gregorian and Hijri dates, event period, track and signature steps.
 * CreateFactoryForCancelRequest turns a loaded model into a new Cancellation request that refers
 * back to the original through CancelRequestNumber.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class ApiCasualRequestModel
    {
        /// <summary>
        /// Nullable; the cancel factory sets it to null on the cancellation request.
        /// </summary>
        public int? CasualRequestCode { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// Holds a CasualRequestMainType value as a byte; the cancel factory sets Cancellation.
        /// </summary>
        public byte MainType { get; set; }
        public int DepartmentApproval { get; set; }
        public int HRApproval { get; set; }
        public DateTime CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public bool HaveAnyApproval { get; set; }
        public bool CantEdit { get; set; }
        public DateTime? EventDateFrom { get; set; }
        public string EventDateFromHijri { get; set; }
        public DateTime? EventDateTo { get; set; }
        public string EventDateToHijri { get; set; }
        public string TrackName { get; set; }
        public int TrackCode { get; set; }
        public int? CancelRequestNumber { get; set; }
        public Models.Common.SecurityUserModel CreatorUser { get; set; }
        public List<ApiCasualRequestSignatureModel> WF_CasualRequestSignature { get; set; }
        public ApiTrackModel WF_Track { get; set; }

        /// <summary>
        /// Makes this model the request that cancels request <paramref name="requestId"/>: a new request of
        /// main type Cancellation pointing back to it, created by the user on the client date.
        /// </summary>
        public void CreateFactoryForCancelRequest(int requestId, int userCode, DateTime clientDateTime, string clientHijriDate)
        {
            CancelRequestNumber = requestId;
            // Without clearing this, the model would still carry requestId's own code next to
            // CancelRequestNumber.
            CasualRequestCode = null;
            MainType = (byte)CasualRequestMainType.Cancellation;
            CreatedBy = userCode;
            // Only the creation fields are reset; the event dates, track, modification fields and
            // signatures loaded from the cancelled request stay on the model as they were.
            CreationDate = clientDateTime;
            CreationDateHijri = clientHijriDate;
        }
    }
}
