/*
 * Links a master request code to a publication code; both are nullable.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.AcademicDto
{
    public class AcademicPgSupervisionPublicationModel
    {
        public int? MasterRequestCode { get; set; }
        public int? PublicationCode { get; set; }
    }
}
