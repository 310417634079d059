namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class Position
    {
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public string PositionCode { get; set; }
        public string Actual { get; set; } //#guess
        public string Budget { get; set; } //#guess
        public decimal MaximumSalary { get; set; } //#guess
        public decimal MinimumSalary { get; set; } //#guess
    }
}
