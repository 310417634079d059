using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class SendEmailSetupModel
    {
        public int SendEmailSetupCode { get; set; }
    }
}
