/*
 * A master model with its own CanEdit flag and a list of attendance rows. Each row carries a
 * separate CanEdit flag, and the list starts as null.
 */
using Models.PMS.PerformanceSystem;
using System.Collections.Generic;

namespace Models.PMS.PerformanceSystem.QuestionTemplate
{
    public class CompetencySettingAttendanceByIdMasterModel
    {
        public bool CanEdit { get; set; }
        public List<CompetencySettingAttendanceByIdModel> CompetencySettingAttendances { get; set; }
    }
}
