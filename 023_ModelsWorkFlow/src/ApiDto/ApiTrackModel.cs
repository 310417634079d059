using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class ApiTrackModel
    {
        public int TrackId { get; set; }
        public string TrackName { get; set; }
        public string TrackNameEn { get; set; }
        public bool IsOverloadBudget { get; set; }
    }
}
