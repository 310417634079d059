using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ReportPromotionRequestModel
    {
        public string ImageLogo { get; set; }
        public bool Closed { get; set; }
        public string ImageState { get; set; }
        public int LocationCode { get; set; }
    }
}
