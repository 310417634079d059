using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class MissionPlaceModel
    {
        public int MissionPlaceCode { get; set; }
        public string Arabic_Name { get; set; } //#guess
        public string Name { get; set; } //#guess
        public List<MissionPlaceLevelModel> MissionPlaceLevels { get; set; } //#guess?collection
    }
}
