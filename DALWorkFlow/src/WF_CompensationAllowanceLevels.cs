/*
 * Links a compensation allowance type to one level code, so one type can apply to several levels.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_CompensationAllowanceLevels
    {
        public int CompensationAllowanceLevelsId { get; set; }
        public int CompensationAllowanceTypeCode { get; set; }
        public int LevelCode { get; set; }
    }
}
