/*
 * One numbered step of a track (TrackId). The step names a user type and, optionally, a UserId,
 * and carries a Skippable flag and a string UniqueId.
 */
using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    public class TrackDetailModel : IAuditModel
    {
        public bool Skippable { get; set; }
        public int StepNumber { get; set; }
        public int TrackDetailId { get; set; }
        public int TrackId { get; set; }
        public string UniqueId { get; set; }
        public int? UserId { get; set; }
        public int UserTypeCode { get; set; }
        public int UserTypeId { get; set; }
        public string UserTypeName { get; set; }
    }
}
