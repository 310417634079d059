/*
 * A master model with a CanEdit flag and a list of type setting detail rows. Each row carries its
 * own CanEdit flag.
 */
using Models.PMS.PerformanceSystem;
using System;
using System.Collections.Generic;

namespace Models.PMS.PerformanceSystem.QuestionTemplate
{
    public class CompetencyTypeSettingDetailByIdMasterModel
    {
        public bool CanEdit { get; set; }
        public List<CompetencyTypeSettingDetailByIdModel> CompetencyTypeSettingDetails { get; set; }
    }
}
