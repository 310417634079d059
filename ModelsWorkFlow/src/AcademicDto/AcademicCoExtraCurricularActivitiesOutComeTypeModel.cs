/*
 * One outcome of a co-extracurricular activity: the activity and outcome type codes, an evidence
 * text and the last file name.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.AcademicDto
{
    public class AcademicCoExtraCurricularActivitiesOutComeTypeModel
    {
        public int? CoExtraCurricularActivityCode { get; set; }
        public int? OutComeTypeCode { get; set; }
        public string OutComeEvidence { get; set; }
        public string LastFileName { get; set; }
    }
}
