/*
 * Describes a new job: optional grade, general type and level codes, each with a name, plus its
 * responsibilities, section and conditions.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class NewJobRequestModel
    {
        public int? EmployeeGradeCode { get; set; }
        public int? GeneralTypeCode { get; set; }
        public string GeneralTypeName { get; set; }
        public string GradeName { get; set; }
        public string JobName { get; set; }
        public int? LevelCode { get; set; }
        public string LevelName { get; set; }
        public string Responsibilitie { get; set; }
        public string SectionCode { get; set; }
        /// <summary>
        /// This list has no initializer, so it is null until assigned.
        /// </summary>
        public List<NewJobRequestConditionModel> NewJobRequestConditions { get; set; }
    }
}
