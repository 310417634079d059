/*
 * Maps a job level row keyed by a byte code, with names and a set of mostly nullable flags and
 * codes.
 */
using System;

namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// A job level (dbo.Levels).
    /// </summary>
    public class Level
    {
        /// <summary>
        /// A byte key, so codes run from 0 to 255; AppraisalElementLevel.LevelCode is also a byte,
        /// so the two assign to each other without a cast.
        /// </summary>
        public byte LevelCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string Acc { get; set; }
        /// <summary>
        /// Most fields here are bool? or byte?, so null differs from false or zero, and a test such
        /// as Closed == true is false both for null and for false.
        /// </summary>
        public byte? FollowGm { get; set; }
        public byte? NoSick { get; set; }
        public bool? Manager { get; set; }
        public bool? HideinAttendant { get; set; }
        public bool? NotApplicableToHolidayAllowanceInLevel { get; set; }
        public bool? OutofattendanceMachine { get; set; }
        public bool? NotApplicableToCalculateExtraHours { get; set; }
        public string JvClass { get; set; }
        public bool? OutOfJvHours { get; set; }
        public bool? LevelNotApplicableToTransportationAllowance { get; set; }
        public bool? Closed { get; set; }
        public DateTime? MDT { get; set; }
        public int? CentralCode { get; set; }
    }
}
