/*
 * Describes one compensation allowance type: names in two languages, money and balance factor type
 * codes, shift and vacation links, and a list of levels.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class CompensationAllowanceTypesModel
    {
        public int AllowanceType { get; set; }
        public int? CompensationAllowanceTypeCode { get; set; }
        public int? DayOfWeek { get; set; }
        public bool IsVisable { get; set; }
        public int VacationType { get; set; }
        public string Arabic_Name { get; set; }
        public int CalculationNumber { get; set; }
        /// <summary>
        /// Factor and FactorType are text here, unlike the double? Factor of the API request model.
        /// </summary>
        public string Factor { get; set; }
        public string FactorType { get; set; }
        public int FactorTypeCode { get; set; }
        public int BalanceFactorTypeCode { get; set; }
        public int ItemNumber { get; set; }
        public string Name { get; set; }
        public int? ShiftCode { get; set; }
        public int WorkingHourExchangeCode { get; set; }
        public bool DeserveOverTime { get; set; }
        /// <summary>
        /// No initializer, so null until set.
        /// </summary>
        public List<CompensationAllowanceLevelsModel> CompensationAllowanceLevels { get; set; }
    }
}
