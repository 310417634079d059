/*
 * Ties a job application code to a ForeignerUser's code and name and to a section and a position,
 * the position by code and name, for hiring.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class HireCandidateRequestModel
    {
        public int ApplyForJobCode { get; set; }
        public int ForeignerUserCode { get; set; }
        public string SectionCode { get; set; }
        public string PositionCode { get; set; }
        public string PositionName { get; set; }
        public string ForeignerUserName { get; set; }
    }
}
