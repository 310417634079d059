using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    public class SecurityGroupModel : IAuditModel
    {
        public string Arabic_Name { get; set; }
        public bool IsDefault { get; set; }
        public bool IsEditable { get; set; }
        public string Name { get; set; }
        public int? SecurityGroupCode { get; set; }
        // The job levels and general types whose employees the group is for (SecurityGroupLevel,
        // SecurityGroupGeneralType).
        public List<byte> LevelCodes { get; set; } = new List<byte>();
        public List<byte> GeneralTypeCodes { get; set; } = new List<byte>();
    }
}
