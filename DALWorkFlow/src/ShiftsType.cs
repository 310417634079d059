namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class ShiftsType
    {
        public int ShiftCode { get; set; }
        public string Arabic_Name { get; set; } //#guess
        public string Name { get; set; } //#guess
        public string ShiftColor { get; set; } //#guess
        public string ShiftTimeFrom { get; set; } //#guess
        public string ShiftTimeTo { get; set; } //#guess
        public int ShiftTimeTypeCode { get; set; } //#guess
        public decimal WorkingHours { get; set; } //#guess
    }
}
