/*
 * Holds section data: names, parent department code, cost center, budget and actual counts,
 * manager and other optional settings. No attributes or logic apply, so every field is plain data.
 */
#region #USING
using System;
#endregion
namespace Models.Appraisal
{
    public class SectionModel
    {
        #region #PROPERTIES

        public string SectionCode { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }

        /// <summary>
        /// A string code, matching the string department codes used in the other models here.
        /// </summary>
        public string DepartmentCode { get; set; }

        public string CostCenter { get; set; }

        /// <summary>
        /// Nullable counts keep null apart from 0, so a missing budget differs from a budget of
        /// zero.
        /// </summary>
        public int? Budget { get; set; }

        public int? Actual { get; set; }

        public int? Cagual_Actual { get; set; }

        public bool? Closed { get; set; }

        public int? ActualManager { get; set; }

        public int? ActualNormal { get; set; }

        public string TempSort { get; set; }

        public int? MandatoryLocation { get; set; }

        public int? BudgetManager { get; set; }

        public int? BudgetNormal { get; set; }

        public int? ManagerCode { get; set; }

        public DateTime? LastTimeCheckDate { get; set; }

        public bool? AllowedCreditHours { get; set; }

        public int? OccupancyTypeCode { get; set; }

        public double? BudgetLocal { get; set; }

        public double? BudgetForeigner { get; set; }

        public double? ActualLocal { get; set; }

        public double? ActualForeigner { get; set; }

        public int? FPCode { get; set; }

        public string WDName { get; set; }



        #endregion
    }
}
