namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_SendEmailSetup
    {
        public bool AutoApprovalRequest { get; set; }
        public int RequestTypeId { get; set; }
        public int SendEmailSetupCode { get; set; }
        public string FLevelHoursRepeatReminder { get; set; }
        public int? AutoApprovalDaysCount { get; set; } //#guess?nullable
        public string FLevelBcc { get; set; } //#guess
        public string FLevelCC { get; set; } //#guess
        public int FLevelFromHourCount { get; set; } //#guess
        public int FLevelToHourCount { get; set; } //#guess
        public int ToUpLevelUserAfterHourCount { get; set; } //#guess
        public int ToUpLevelUserTypeCode { get; set; } //#guess
        public string UpLevelBcc { get; set; } //#guess
        public string UpLevelCC { get; set; } //#guess
    }
}
