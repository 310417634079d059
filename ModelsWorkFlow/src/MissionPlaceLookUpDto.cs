/*
 * Bundles a list of salary bands and a list of levels.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class MissionPlaceLookUpDto
    {
        public List<Models.Recruitment.BandSalaryModel> SalaryBand { get; set; }
        public List<LevelModel> levels { get; set; }
    }
}
