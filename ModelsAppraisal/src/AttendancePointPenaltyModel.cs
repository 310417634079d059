/*
 * Maps one penalty rule within an attendance point setup, keyed back to that setup through
 * AttendancePointSetupCode.
 */
using Models.Appraisal.Resources;
using System.ComponentModel.DataAnnotations;

namespace Models.Appraisal
{
    public class AttendancePointPenaltyModel
    {
        public int AttendancePointPenaltyCode { get; set; }
        public int AttendancePointSetupCode { get; set; }
        public int PenaltyCode { get; set; }
        /// <summary>
        /// A double cannot be null, so Required never fails here, and unlike the other point rows
        /// there is no 0–1 range.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(AttendancePointSetupRes),
                  ErrorMessageResourceName = "MsgPointRequired")]
        public double Points { get; set; }
        public int Exemption { get; set; }
    }
}
