/*
 * A supervision entry holding an institute, a student ID and name, and school and program title
 * type codes. Its PgsupervisionPublications list is null until it is set.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.AcademicDto
{
    public class AcademicPgSupervisionModel
    {
        public int? InstituteCode { get; set; }
        public string StudentID { get; set; }
        public string StudentName { get; set; }
        public int? SchoolTitleTypeCode { get; set; }
        public int? ProgramTitleTypeCode { get; set; }
        public List<AcademicPgSupervisionPublicationModel> PgsupervisionPublications { get; set; }
    }
}
