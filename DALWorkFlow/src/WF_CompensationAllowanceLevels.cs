namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_CompensationAllowanceLevels
    {
        public int LevelCode { get; set; }
    }
}
