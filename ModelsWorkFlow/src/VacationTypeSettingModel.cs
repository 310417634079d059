/*
 * Holds the settings of a vacation type keyed by a byte VacationCode, with no logic of its own.
 * Its members share names with VacationTypeModel's but leave out the names, abbreviation, color,
 * collect code, fixed days, attachment, comment and attendance-only members.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class VacationTypeSettingModel
    {
        public byte VacationCode { get; set; }
        public bool DisplayInMovementVacations { get; set; }
        public bool EffectInAppraisal { get; set; }
        public bool InsideVacationPlan { get; set; }
        public bool ShowVacationTime { get; set; }
        public bool WF_IsMultiSelect { get; set; }
        public int CalcVacationYearlyFromTypeCode { get; set; }
        public bool CanSplitVacation { get; set; }
        public bool CantAddRequestForEmpHaveFingerPrint { get; set; }
        public int GenderTypeCode { get; set; }
        public string HaveDifferentTrack { get; set; }
        public string HiringFromMonths { get; set; }
        public string IncludeWorkingHour { get; set; }
        public bool IsMissionPlace { get; set; }
        /// <summary>
        /// A plain int, unlike the int? in VacationTypeModel, so an unset value reads as 0.
        /// </summary>
        public int MaxDaysPerMonth { get; set; }
        public bool MustRequestBeforeDays { get; set; }
        public int RepeatVacationTypeCode { get; set; }
        public int RepeatVacationYearlyCount { get; set; }
        public bool ReplacementEmployeeRequired { get; set; }
        public bool ShowAirTicketRequired { get; set; }
        public bool ShowSalaryAdvanceRequired { get; set; }
        public bool ShowVisaRequired { get; set; }
        /// <summary>
        /// Both submit windows stay nullable, as in VacationTypeModel.
        /// </summary>
        public int? SubmitAfterRequestDate { get; set; }
        public int? SubmitBeforRequestDate { get; set; }
    }
}
