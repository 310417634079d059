namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class INV_ItemUnits
    {
        public int UnitCode { get; set; }
    }
}
