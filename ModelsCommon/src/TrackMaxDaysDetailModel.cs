using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class TrackMaxDaysDetailModel
    {
        public bool Skippable { get; set; }
        public int StepNumber { get; set; }
        public int TrackMaxDaysDetailId { get; set; }
        public int TrackMaxDaysId { get; set; }
        public string UniqueId { get; set; }
        public int? UserId { get; set; }
        public int UserTypeId { get; set; }
        public string UserTypeName { get; set; }
    }
}
