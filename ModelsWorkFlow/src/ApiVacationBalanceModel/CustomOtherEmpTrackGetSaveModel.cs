/*
 * Groups one employee's track entry (EmpTrack) with nine lists of ApiOtherEmployeeTrackModel, told
 * apart only by property name, plus text fields for the section, the employee name and the
 * overtime and overload settings.
 */
using System;
using System.Collections.Generic;
using Models.WorkFlow.ApiDto;

namespace Models.WorkFlow.ApiVacationBalanceModel
{
    public class CustomOtherEmpTrackGetSaveModel
    {
        /// <summary>
        /// These settings are kept as strings; nothing here parses or validates them.
        /// </summary>
        public string SectionCode { get; set; }
        public string OverloadNewHire { get; set; }
        public string OverloadPromotion { get; set; }
        public string OverTimeHoursTrack { get; set; }
        public string FinalOverTimeHoursTrack { get; set; }
        public string EmployeeName { get; set; }
        public ApiOtherEmployeeTrackModel EmpTrack { get; set; }
        /// <summary>
        /// None of the nine lists is initialized, so each is null until a caller assigns it.
        /// </summary>
        public List<ApiOtherEmployeeTrackModel> EmployeeTrackDetails { get; set; }
        public List<ApiOtherEmployeeTrackModel> GeneralRequestTrackList { get; set; }
        public List<ApiOtherEmployeeTrackModel> ResidenceTrackList { get; set; }
        public List<ApiOtherEmployeeTrackModel> FingerPrintTrackList { get; set; }
        public List<ApiOtherEmployeeTrackModel> FinancialPaymentTrackList { get; set; }
        public List<ApiOtherEmployeeTrackModel> PermissionEmployeeTrackDetails { get; set; }
        public List<ApiOtherEmployeeTrackModel> MonthlyEffectTrackDetails { get; set; }
        public List<ApiOtherEmployeeTrackModel> TimeSheetTrackDetails { get; set; }
        public List<ApiOtherEmployeeTrackModel> IntroductionLetterDetails { get; set; }
    }
}
