using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class SendEmailSetupModel : IAuditModel
    {
        public int SendEmailSetupCode { get; set; }
    }
}
