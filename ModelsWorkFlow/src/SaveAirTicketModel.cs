/*
 * Carries one employee's air ticket figures for a period and year, split into adult, child and
 * infant groups, each with a closing amount, a closing count and a taken count.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class SaveAirTicketModel
    {
        public int EmployeeCode { get; set; }
        public int Period { get; set; }
        public int PYear { get; set; }
        public decimal AdultCloseAmount { get; set; }
        public int AdultCloseCount { get; set; }
        public int AdultTakenCount { get; set; }
        public decimal ChildCloseAmount { get; set; }
        public int ChildCloseCount { get; set; }
        public int ChildTakenCount { get; set; }
        public decimal InfantCloseAmount { get; set; }
        public int InfantCloseCount { get; set; }
        public int InfantTakenCount { get; set; }
    }
}
