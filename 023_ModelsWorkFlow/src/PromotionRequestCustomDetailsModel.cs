using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class PromotionRequestCustomDetailsModel
    {
        public string EmployeeInfo { get; set; }
        public string PromotionRequest { get; set; }
    }
}
