/*
 * Bundles a MeasureSetting with its list of assignations, an IsDateValue flag and a
 * HowToMeasureCode. The list is null until it is assigned.
 */
using System;
using System.Collections.Generic;

namespace Models.PMS
{
    public class MeasureSettingAssignEmpsModel
    {
        public List<MeasureSettingAssignationModel> MeasureSettingAssignations { get; set; }
        public bool IsDateValue { get; set; }
        public int HowToMeasureCode { get; set; }
        public MeasureSettingModel MeasureSetting { get; set; }
    }
}
