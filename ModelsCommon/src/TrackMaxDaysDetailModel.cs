/*
 * Has the same step shape as TrackDetailModel, but belongs to a TrackMaxDaysId and has no
 * UserTypeCode.
 */
using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    public class TrackMaxDaysDetailModel : IAuditModel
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
