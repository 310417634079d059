using System;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>The scholarship part of a master request: the year it is for and its scholarship type.</summary>
    public class ScholarshipRequestModel
    {
        public int Year { get; set; }
        public int? ScholarshipTypeCode { get; set; }
        public ScholarshipTypeModel ScholarshipTypeCodeNavigation { get; set; }
    }
}
