/*
 * Defines a compensation allowance type used by day-of-rest compensation requests. It holds its
 * names, a factor and an optional balance factor with their factor type codes, and whether it
 * grants overtime. It also links to shift, overtime band and working hour exchange codes. The
 * levels it applies to are kept as a child collection.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_CompensationAllowanceTypes
    {
        public WF_CompensationAllowanceTypes()
        {
            // Levels start as an empty set.
            this.WF_CompensationAllowanceLevels = new HashSet<WF_CompensationAllowanceLevels>();
        }

        public int CompensationAllowanceTypeCode { get; set; }
        /// <summary>
        /// Nullable, so a type can leave the day of week unset.
        /// </summary>
        public Nullable<int> DayOfWeek { get; set; }
        public bool IsVisable { get; set; }
        public int VacationType { get; set; }
        public virtual WF_FactorType WF_FactorType { get; set; }
        public int AllowanceType { get; set; }
        public virtual ICollection<WF_CompensationAllowanceLevels> WF_CompensationAllowanceLevels { get; set; }
        public string Arabic_Name { get; set; }
        public Nullable<double> BalanceFactor { get; set; }
        public int BalanceFactorTypeCode { get; set; }
        public int CalculationNumber { get; set; }
        public bool DeserveOverTime { get; set; }
        /// <summary>
        /// The factor is kept as text here, while the compensation request holds its factor as a
        /// double.
        /// </summary>
        public string Factor { get; set; }
        public int FactorTypeCode { get; set; }
        public int ItemNumber { get; set; }
        public string Name { get; set; }
        public int OverTimeBandCode { get; set; }
        public int ShiftCode { get; set; }
        public int WorkingHourExchangeCode { get; set; }
    }
}
