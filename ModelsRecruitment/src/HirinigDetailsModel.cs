/*
 * Records the hiring of one job application: who created it, the date in Gregorian and Hijri form,
 * and whether the hire mail was sent.
 */
using System;

namespace Models.Recruitment
{
    public class HirinigDetailsModel
    {
        public int ApplyForJobCode { get; set; }

        public int? CreatedBy { get; set; }

        public int ForeignerUserCode { get; set; }

        public DateTime? HirinigDate { get; set; }

        public string HirinigDateHijri { get; set; }

        public bool SentEmailIsHired { get; set; }
    }
}
