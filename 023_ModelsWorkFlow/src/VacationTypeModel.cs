using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class VacationTypeModel
    {
        public bool EffectInAppraisal { get; set; }
        public bool InsideVacationPlan { get; set; }
        public byte VacationCode { get; set; }
        public byte? VacationCollectCode { get; set; }
        public bool WF_IsMultiSelect { get; set; }
        public bool DisplayInMovementVacations { get; set; }
        public bool ShowVacationTime { get; set; }
        public string Abbreviation { get; set; } //#guess
        public string Arabic_Name { get; set; } //#guess
        public bool? AttachedFileMandatory { get; set; }
        public int CalcVacationYearlyFromTypeCode { get; set; } //#guess
        public bool CanSplitVacation { get; set; } //#guess
        public string CantAddRequestForEmpHaveFingerPrint { get; set; } //#guess
        public int FixedNumberOfDays { get; set; } //#guess
        public string ForShowOnlyInAttendanceSystem { get; set; } //#guess
        public int GenderTypeCode { get; set; } //#guess
        public string HaveDifferentTrack { get; set; } //#guess
        public string HiringFromMonths { get; set; } //#guess
        public string IncludeWorkingHour { get; set; } //#guess
        public bool IsMissionPlace { get; set; } //#guess
        public string MandatoryComment { get; set; } //#guess
        public int MaxDaysPerMonth { get; set; } //#guess
        public bool MustRequestBeforeDays { get; set; } //#guess
        public string MYColor { get; set; } //#guess
        public string Name { get; set; } //#guess
        public int RepeatVacationTypeCode { get; set; } //#guess
        public int RepeatVacationYearlyCount { get; set; } //#guess
        public string ReplacementEmployeeRequired { get; set; } //#guess
        public bool ShowAirTicketRequired { get; set; } //#guess
        public bool ShowSalaryAdvanceRequired { get; set; } //#guess
        public bool ShowVisaRequired { get; set; } //#guess
        public int? SubmitAfterRequestDate { get; set; }
        public int? SubmitBeforRequestDate { get; set; }
    }
}
