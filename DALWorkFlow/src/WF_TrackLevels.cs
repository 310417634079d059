/*
 * Links a level code to a track by TrackId.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_TrackLevels
    {
        public int LevelCode { get; set; }
        public int TrackId { get; set; }
    }
}
