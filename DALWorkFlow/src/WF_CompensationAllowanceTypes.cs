namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_CompensationAllowanceTypes
    {
        public int CompensationAllowanceTypeCode { get; set; }
        public int? DayOfWeek { get; set; }
        public bool IsVisable { get; set; }
        public int VacationType { get; set; }
        public virtual WF_FactorType WF_FactorType { get; set; } //#guess?object
        public int AllowanceType { get; set; }
        public virtual ICollection<WF_CompensationAllowanceLevels> WF_CompensationAllowanceLevels { get; set; }
        public string Arabic_Name { get; set; } //#guess?string
        public string BalanceFactor { get; set; } //#guess
        public int BalanceFactorTypeCode { get; set; } //#guess
        public int CalculationNumber { get; set; } //#guess
        public DateTime? DeserveOverTime { get; set; } //#guess
        public string Factor { get; set; } //#guess
        public int FactorTypeCode { get; set; } //#guess
        public int ItemNumber { get; set; } //#guess
        public string Name { get; set; } //#guess?string
        public int OverTimeBandCode { get; set; } //#guess
        public int ShiftCode { get; set; } //#guess
        public int WorkingHourExchangeCode { get; set; } //#guess
    }
}
