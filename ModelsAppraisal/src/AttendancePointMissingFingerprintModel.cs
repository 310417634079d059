/*
 * Maps one missing-fingerprint rule within an attendance point setup, linked to the setup through
 * AttendancePointSetupCode.
 */
using Models.Appraisal.Resources;
using System.ComponentModel.DataAnnotations;

namespace Models.Appraisal
{
    public class AttendancePointMissingFingerprintModel
    {
        public int AttendancePointMissingFingerprintCode { get; set; }
        public int AttendancePointSetupCode { get; set; }
        public int MissingFingerprintCode { get; set; }
        /// <summary>
        /// Accepts values from 0 to 1 inclusive: 0.5 passes, while 1.5 fails with the resource
        /// message.
        /// </summary>
        [Range(0, 1, ErrorMessageResourceType = typeof(AttendancePointSetupRes), 
                     ErrorMessageResourceName = "MsgPointsLessThanOrEqual1Validate")]
        public double Points { get; set; }
        public int Exemption { get; set; }
    }
}
