/*
 * Gathers what the final signature screen of one overtime request shows: the employee, the request
 * and its final signature row, computed minutes and factors, the overtime type name, a depend-on
 * message with its times, the shift with its times, an edit lock with an error message, and the
 * two comment-mandatory settings. Minute, factor and balance values are nullable, so an uncomputed
 * value stays null instead of reading as zero. Times are carried as strings.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class OverTimeFinalSigDetailSModel
    {
        public Models.Personal.EmployeeModel EmployeeInfo { get; set; }
        public ApiOverTimeRequestModel OverTimeRequest { get; set; }
        public ApiOverTimeRequestFinalSignatureModel OverTimeRequestFinalSignature { get; set; }
        public string OvertimeTypeName { get; set; }
        /// <summary>
        /// Minutes and factors each come as a total plus morning and evening parts. This type does
        /// not tie the total to its parts.
        /// </summary>
        public int? OverMinutes { get; set; }
        public int? OverMinutesMorning { get; set; }
        public int? OverMinutesEvening { get; set; }
        public int? AttandanceOverMinutesMorning { get; set; }
        public int? AttandanceOverMinutesEvening { get; set; }
        public double? Factor { get; set; }
        public double? FactorMorning { get; set; }
        public double? FactorEvening { get; set; }
        public double? BalanceDueDay { get; set; }
        public string MsgOverTimeDependOn { get; set; }
        public string DependOnTimeFrom { get; set; }
        public string DependOnTimeTo { get; set; }
        public string ShiftName { get; set; }
        public string ShiftFromTime { get; set; }
        public string ShiftToTime { get; set; }
        public bool CantEdit { get; set; }
        public string ErrorMessage { get; set; }
        public bool SignatureRefusedComentMandatory { get; set; }
        public bool SignatureApprovedCommentMandatory { get; set; }
    }
}
