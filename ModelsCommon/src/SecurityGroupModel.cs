using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class SecurityGroupModel
    {
        public string Arabic_Name { get; set; }
        public bool IsDefault { get; set; }
        public bool IsEditable { get; set; }
        public string Name { get; set; }
        public int? SecurityGroupCode { get; set; }
    }
}
