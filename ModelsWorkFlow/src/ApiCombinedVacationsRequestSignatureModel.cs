/*
 * Describes one signature on a vacation request as the API takes it. It holds the signer (UserId),
 * the decision in Approved, the date as a DateTime plus Hijri and time strings, and the
 * signature's place through Turn and StepNumber.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ApiCombinedVacationsRequestSignatureModel
    {
        public int Approved { get; set; }
        public bool FromSaveIndex { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public int UserId { get; set; }
        public int Turn { get; set; }
        public bool IsFromBridge { get; set; }
        public long VacationRequestSignatureId { get; set; }
        /// <summary>
        /// UnitNumber is long here, while ApiCombinedVacationsRequestModel holds it as int.
        /// </summary>
        public long UnitNumber { get; set; }
        public string RepacementName { get; set; }
        public int StepNumber { get; set; }
        public bool AddTrackDisclaimer { get; set; }
        public long VacationRequestId { get; set; }
    }
}
