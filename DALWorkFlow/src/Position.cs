/*
 * Describes a position by string code and names, with Actual and Budget text fields and a decimal
 * minimum and maximum salary.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class Position
    {
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public string PositionCode { get; set; }
        public string Actual { get; set; }
        public string Budget { get; set; }
        public decimal MaximumSalary { get; set; }
        public decimal MinimumSalary { get; set; }
    }
}
