using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class MissionPlaceLevelModel
    {
        public bool IsSelected { get; set; }
        public int MissionPlaceCode { get; set; }
        public decimal Amount { get; set; } //#guess
        public int LevelCode { get; set; } //#guess
        public string LevelName { get; set; } //#guess
        public int MissionPlaceLevelCode { get; set; } //#guess
    }
}
