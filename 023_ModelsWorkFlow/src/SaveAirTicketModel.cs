using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class SaveAirTicketModel
    {
        public int EmployeeCode { get; set; }
        public int Period { get; set; }
        public int PYear { get; set; }
        public decimal AdultCloseAmount { get; set; } //#guess
        public int AdultCloseCount { get; set; } //#guess
        public int AdultTakenCount { get; set; } //#guess
        public decimal ChildCloseAmount { get; set; } //#guess
        public int ChildCloseCount { get; set; } //#guess
        public int ChildTakenCount { get; set; } //#guess
        public decimal InfantCloseAmount { get; set; } //#guess
        public int InfantCloseCount { get; set; } //#guess
        public int InfantTakenCount { get; set; } //#guess
    }
}
