/*
 * A competency element with its levels and sections as lists, a ForAllCompany flag, a nullable
 * code and names.
 */
using System;
using System.Collections.Generic;

namespace Models.PMS
{
    public class CompetencyElementModel
    {
        public bool ForAllCompany { get; set; }
        /// <summary>
        /// Both lists start null, not empty, so a caller must create them before adding items.
        /// </summary>
        public List<CompetencyElementLevelModel> CompetencyElementLevels { get; set; }
        public List<CompetencyElementSectionModel> CompetencyElementSections { get; set; }
        public int? CompetencyElementCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
