/*
 * Describes one rating level as a plain data class: its names, a display symbol and colour, a
 * score band between MinValuePercentage and MaxValuePercentage, a cap on the share of employees,
 * optional incentive and bonus percentages, audit stamps, and the Curvedlevel rows that place it
 * on curves.
 */
using System;
using System.Collections.Generic;

namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// A rating level (e.g. excellent) with its score band and the share of employees a curve allows in it.
    /// </summary>
    public class Appraisallevel
    {
        public int AppraisallevelCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public DateTime CreationDate { get; set; }
        public int CreatedBy { get; set; }
        public string CreationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public string Symbol { get; set; }
        public string Color { get; set; }
        /// <summary>
        /// The band is two independent doubles; this class does not keep the minimum at or below
        /// the maximum, nor stop the bands of different levels from overlapping.
        /// </summary>
        public double MinValuePercentage { get; set; }
        public double MaxValuePercentage { get; set; }
        public double MaxEmployeePercentage { get; set; }
        /// <summary>
        /// Nullable here, while CalcAnnualWorkIncentive and CalculatingAnnualIncrease hold these
        /// percentages as plain doubles, so a null must become a number before it can be copied
        /// into either of them.
        /// </summary>
        public double? IncentivePercentageForSalary { get; set; }
        public double? AnnualBonusPercentage { get; set; }

        public virtual ICollection<Curvedlevel> Curvedlevels { get; set; }
    }
}
