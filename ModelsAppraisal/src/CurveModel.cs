/*
 * Defines a curve with Arabic and English names and an employee department count, and owns its
 * curve levels through Curvedlevels. Names must be present and at most 150 characters long, with
 * labels and messages from CurveRes. Unlike the table-mapped models here, it carries no Table or
 * PrimaryKey attribute.
 */
#region #USING

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Models.Base;

#endregion

namespace Models.Appraisal
{
    public class CurveModel : IAuditModel
    {

        public int? CurveCode { get; set; }

        [Display(ResourceType = typeof(Appraisal.Resources.CurveRes), Name = "Arabic_NameLabel")]
        [Required(ErrorMessageResourceType = typeof(Appraisal.Resources.CurveRes), ErrorMessageResourceName = "Arabic_NameRequired")]
        [MaxLength(150, ErrorMessageResourceType = typeof(Appraisal.Resources.CurveRes), ErrorMessageResourceName = "Arabic_NameExceededMaxLength")]
        public string Arabic_Name { get; set; }

        [Display(ResourceType = typeof(Appraisal.Resources.CurveRes), Name = "NameLabel")]
        [Required(ErrorMessageResourceType = typeof(Appraisal.Resources.CurveRes), ErrorMessageResourceName = "NameRequired")]
        [MaxLength(150, ErrorMessageResourceType = typeof(Appraisal.Resources.CurveRes), ErrorMessageResourceName = "NameExceededMaxLength")]
        public string Name { get; set; }


        /// <summary>
        /// A non-nullable int always holds a value, so Required accepts 0 and negatives; no range
        /// is enforced.
        /// </summary>
        [Display(ResourceType = typeof(Appraisal.Resources.CurveRes), Name = "EmployeeDepartmentCountLabel")]
        [Required(ErrorMessageResourceType = typeof(Appraisal.Resources.CurveRes), ErrorMessageResourceName = "EmployeeDepartmentCountRequired")]
        public int EmployeeDepartmentCount { get; set; }

        #region Audit

        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }

        #endregion

        /// <summary>
        /// Virtual, so a derived proxy can override it. No constructor sets it, so it is null until
        /// assigned, and each CurvedlevelModel points back through CurveCode and Curve.
        /// </summary>
        public virtual ICollection<CurvedlevelModel> Curvedlevels { get; set; }
    }
}
