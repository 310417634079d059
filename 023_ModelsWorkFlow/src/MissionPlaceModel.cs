using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class MissionPlaceModel
    {
        public int MissionPlaceCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public List<MissionPlaceLevelModel> MissionPlaceLevels { get; set; }
    }
}
