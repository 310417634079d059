/*
 * Links an attendance point setup to a vacation type, with a point value of at least 0.1.
 */
#region #USING
using System;
using System.ComponentModel.DataAnnotations;
#endregion

namespace Models.Appraisal
{
    public class AttendancePointVacationModel
    {
        #region #PROPERTIES

        /// <summary>
        /// Nullable, unlike the time permission link's code, so a new row can lack one.
        /// </summary>
        public int? AttendancePointVacationCode { get; set; }

        public int AttendancePointSetupCode { get; set; }

        public int VacationTypeId { get; set; }
        /// <summary>
        /// Range starts at 0.1 inclusive, so the default 0 fails; Required adds nothing for a
        /// non-nullable double.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(Models.Appraisal.Resources.AttendancePointSetupRes), ErrorMessageResourceName = "MsgPointRequired")]
        [Range(0.1, Double.MaxValue, ErrorMessageResourceType = typeof(Models.Appraisal.Resources.AttendancePointSetupRes), ErrorMessageResourceName = "MsgPointsValidate")]
        public double Points { get; set; }

        public int Exemption { get; set; }


        #endregion

    

    }
}
