/*
 * Links an attendance point setup to a time permission, with a point value that must be at least
 * 0.1.
 */
#region #USING
using System;
using System.ComponentModel.DataAnnotations;
#endregion

namespace Models.Appraisal
{
    public class AttendancePointTimePermissionModel
    {
    
    #region #PROPERTIES

        public int AttendancePointTimePermissionCode { get; set; }

        public int AttendancePointSetupCode { get; set; }

        public int TimePermissionCode { get; set; }
        /// <summary>
        /// A double always has a value, so Range does the real work here: it rejects the default 0
        /// and negatives, so 0.05 fails and 0.1 passes.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(Models.Appraisal.Resources.AttendancePointSetupRes), ErrorMessageResourceName = "MsgPointRequired")]
        [Range(0.1, Double.MaxValue, ErrorMessageResourceType = typeof(Models.Appraisal.Resources.AttendancePointSetupRes), ErrorMessageResourceName = "MsgPointsValidate")]
        public double Points { get; set; }

        public int Exemption { get; set; }


        #endregion
    }
}
