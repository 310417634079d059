/*
 * Holds a task tied to a position and department, with English and Arabic task names, a
 * description and a nullable record code.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class PositionTasksModel
    {
        public string DepartmentCode { get; set; }
        public string Description { get; set; }
        public int? PositionTasksCode { get; set; }
        public string TaskArabicName { get; set; }
        public string TaskCode { get; set; }
        public string TaskName { get; set; }
        public string positionCode { get; set; }
    }
}
