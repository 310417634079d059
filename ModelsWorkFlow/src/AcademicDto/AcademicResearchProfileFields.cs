/*
 * Text values for a research profile. It holds profile type, employee, department, section,
 * position, signatory and receiver names as English and Arabic pairs, plus a request date and an
 * employee code.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.AcademicDto
{
    public class AcademicResearchProfileFields
    {
        public string ResearchProfileTypeName { get; set; }
        public string ResearchProfileTypeNameAr { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeNameAr { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentNameAr { get; set; }
        public string SectionName { get; set; }
        public string SectionNameAr { get; set; }
        /// <summary>
        /// RequestDate and EmployeeCode are strings, so they are held as text that is already
        /// formatted rather than as a date or a number.
        /// </summary>
        public string RequestDate { get; set; }
        public string PositionName { get; set; }
        public string PositionNameAr { get; set; }
        public string EmployeeCode { get; set; }
        public string SignatoryName { get; set; }
        public string SignatoryNameAr { get; set; }
        public string ReceiverUserNameAr { get; set; }
        public string ReceiverUserNameEn { get; set; }
    }
}
