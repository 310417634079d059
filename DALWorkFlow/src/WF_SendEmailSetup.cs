/*
 * E-mail and auto-approval settings for one request type. It holds the first-level reminder hours
 * and copy lists, the hour count and user type for passing a notice up a level, with their own
 * copy lists, and an optional auto-approval day count. FLevelHoursRepeatReminder is stored as text
 * rather than a number.
 */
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
        public Nullable<int> AutoApprovalDaysCount { get; set; }
        public string FLevelBcc { get; set; }
        public string FLevelCC { get; set; }
        public int FLevelFromHourCount { get; set; }
        public int FLevelToHourCount { get; set; }
        public int ToUpLevelUserAfterHourCount { get; set; }
        public int ToUpLevelUserTypeCode { get; set; }
        public string UpLevelBcc { get; set; }
        public string UpLevelCC { get; set; }
    }
}
