using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class LoanTypeDetialsModel
    {
        public bool IsAttachmentRequired { get; set; }
    }
}
