/*
 * Sets a decimal Amount for one pair of mission place and level. LevelCode is a byte, so level
 * codes range from 0 to 255.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_MissionPlaceLevel
    {
        public int MissionPlaceCode { get; set; }
        public byte LevelCode { get; set; }
        public decimal Amount { get; set; }
        public int MissionPlaceLevelCode { get; set; }
        public virtual Level Levels { get; set; }
    }
}
