/*
 * Holds one course plan as plain data: codes, dates, duration and status, beside lists of its
 * sessions, employees, sections, positions, levels, outline headings and media, each list staying
 * null until it is set.
 */
using System;
using System.Collections.Generic;

namespace Models.Training
{
    public class CoursePlanModel
    {
        /// <summary>
        /// This and the other int? and double? members can hold no value, while plain int and bool
        /// members default to 0 and false.
        /// </summary>
        public int? CoursePlanCode { get; set; }
        public double? MaxDegree { get; set; }
        public int Status { get; set; }
        public int LanguageCode { get; set; }
        public string LanguageName { get; set; }
        /// <summary>
        /// Nothing in this class computes this duration from FromDate and ToDate.
        /// </summary>
        public TimeSpan DurationCourse { get; set; }
        public bool IsForAllCompany { get; set; }
        public bool IsDependOnEmployee { get; set; }
        public List<CoursePlanSessionModel> CoursePlanSessions { get; set; }
        public List<CoursePlanEmployeeModel> CoursePlanEmployees { get; set; }
        public List<CoursePlanSectionModel> CoursePlanSections { get; set; }
        public List<CoursePlanPositionModel> CoursePlanPositions { get; set; }
        public List<CoursePlanLevelModel> CoursePlanLevels { get; set; }
        public int CoursePlanNumber { get; set; }
        public int? CourseCategoryCode { get; set; }
        public int? CourseCode { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int? InternalTrainerCode { get; set; }
        public int IsTrainer { get; set; }
        public bool IsRequiredPositionCourse { get; set; }
        public List<CoursePlanOutLineModel> CoursePlanOutLines { get; set; }
        public List<CoursePlanMediaModel> CoursePlanMedias { get; set; }
    }
}
