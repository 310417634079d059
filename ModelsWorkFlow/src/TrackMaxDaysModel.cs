/*
 * One day-count band of a track: the minimum and optional maximum day counts, its detail lines,
 * the track it belongs to and audit fields.
 */
using Models.Base;
using Models.Common;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class TrackMaxDaysModel : IAuditModel
    {
        public bool LastRow { get; set; }
        public int MinDaysCount { get; set; }
        public List<TrackMaxDaysDetailModel> WF_TrackMaxDaysDetail { get; set; }
        public int TrackId { get; set; }
        public TrackModel WF_Track { get; set; }
        public int? CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public int? TrackMaxDaysId { get; set; }
        /// <summary>
        /// Nullable, unlike MinDaysCount, so a band may have no maximum set.
        /// </summary>
        public int? MaxDaysCount { get; set; }
    }
}
