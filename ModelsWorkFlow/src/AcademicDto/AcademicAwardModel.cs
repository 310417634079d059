/*
 * An award: a nullable AwardTypeCode, an AwardTitle and an AgencyTitle.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.AcademicDto
{
    public class AcademicAwardModel
    {
        public int? AwardTypeCode { get; set; }
        public string AwardTitle { get; set; }
        public string AgencyTitle { get; set; }
    }
}
