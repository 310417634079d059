/*
 * Holds the mail setup of one request type: auto approval after a day count, reminder hours and
 * copy lists for the first level, and when mail moves on to an upper-level user type.
 */
using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class SendEmailSetupModel : IAuditModel
    {
        public int? SendEmailSetupCode { get; set; }
        public int RequestTypeId { get; set; }
        public bool AutoApprovalRequest { get; set; }
        public int? AutoApprovalDaysCount { get; set; }
        public string FLevelHoursRepeatReminder { get; set; }
        public string FLevelBcc { get; set; }
        public string FLevelCC { get; set; }
        public int FLevelFromHourCount { get; set; }
        public int FLevelToHourCount { get; set; }
        public int ToUpLevelUserAfterHourCount { get; set; }
        public int ToUpLevelUserTypeCode { get; set; }
        public string UpLevelBcc { get; set; }
        public string UpLevelCC { get; set; }
        /// <summary>
        /// These List&lt;int&gt; members sit beside the string members of similar names; the model
        /// itself does not convert between them.
        /// </summary>
        public List<int> HoursRepeat { get; set; }
        public List<int> FLevelBccs { get; set; }
        public List<int> FLevelCCs { get; set; }
        public List<int> UpLevelBccs { get; set; }
        public List<int> UpLevelCCs { get; set; }
    }
}
