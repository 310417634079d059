/*
 * Links a mission place to one level and band with an amount, plus a selected flag and the level
 * name.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class MissionPlaceLevelModel
    {
        public bool IsSelected { get; set; }
        public int MissionPlaceCode { get; set; }
        public decimal Amount { get; set; }
        public int LevelCode { get; set; }
        public int BandCode { get; set; }
        public string LevelName { get; set; }
        public int MissionPlaceLevelCode { get; set; }
    }
}
