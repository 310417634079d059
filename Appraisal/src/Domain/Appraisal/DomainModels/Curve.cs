/*
 * Holds one rating curve with its names, audit stamps, an EmployeeDepartmentCount and the
 * Curvedlevel rows that attach rating levels to it.
 */
using System;
using System.Collections.Generic;

namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// A rating curve: the levels final ratings are spread over.
    /// </summary>
    public class Curve
    {
        public int CurveCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public DateTime CreationDate { get; set; }
        public int CreatedBy { get; set; }
        public string CreationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public int EmployeeDepartmentCount { get; set; }

        /// <summary>
        /// Curvedlevel joins Curve to Appraisallevel; a curve reaches its levels only through these
        /// rows, each naming one AppraisallevelCode.
        /// </summary>
        public virtual ICollection<Curvedlevel> Curvedlevels { get; set; }
    }
}
