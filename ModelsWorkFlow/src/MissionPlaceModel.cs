/*
 * Describes a mission place for one request type, with an Arabic name and a second name, creation
 * and modification audit fields, and its per-level rows.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class MissionPlaceModel
    {
        public int? MissionPlaceCode { get; set; }
        public int RequestTypeCode { get; set; }
        public int? CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public List<MissionPlaceLevelModel> MissionPlaceLevels { get; set; }
    }
}
