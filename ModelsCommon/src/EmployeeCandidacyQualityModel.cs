using System;
using System.Collections.Generic;

namespace Models.Common
{
    /// <summary>
    /// The degree a nominee was given on a quality standard (EmployeeCandidacyQuality).
    /// </summary>
    public class EmployeeCandidacyQualityModel
    {
        public int EmployeeCandidacyID { get; set; }
        public int QualityStandardCode { get; set; }
        public string QualityStandardName { get; set; }
        public int Degree { get; set; }
    }
}
