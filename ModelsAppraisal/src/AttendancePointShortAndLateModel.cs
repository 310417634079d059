/*
 * Holds one minute band and its point value for an attendance point setup, and checks that the
 * band does not run backwards.
 */
using Models.Appraisal.Resources;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Models.Appraisal
{
    public class AttendancePointShortAndLateModel : IValidatableObject
    {
        public int AttendancePointShortAndLateCode { get; set; }
        public int AttendancePointSetupCode { get; set; }
        public int MinuteFrom { get; set; }
        public int MinuteTo { get; set; }
        public int TypeCode { get; set; }
        /// <summary>
        /// Required adds nothing on a double; the 0–1 range is the effective check.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(AttendancePointSetupRes),
                  ErrorMessageResourceName = "MsgPointRequired")]
        [Range(0, 1, ErrorMessageResourceType = typeof(AttendancePointSetupRes),
                     ErrorMessageResourceName = "MsgPointsLessThanOrEqual1Validate")]
        public double Points { get; set; }
        /// <summary>
        /// Equal bounds are allowed: From 10 To 10 passes, while From 15 To 10 fails. No member
        /// name is given, so the error is not tied to a field.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            if (MinuteTo < MinuteFrom)
            {
                yield return new ValidationResult(AttendancePointSetupRes.MsgMinuteValidate);
            }
        }

    }
}
