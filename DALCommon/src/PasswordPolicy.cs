namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A password policy of a security group: how long a password must be and what it must hold.
    /// </summary>
    public partial class PasswordPolicy
    {
        public int PasswordPolicyCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int SecurityPasswordCount { get; set; }
        public bool SecurityPasswordCharacters { get; set; }
        public bool SecurityPasswordSymbols { get; set; }
        public bool SecurityPasswordNumber { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<DateTime> ModificationDate { get; set; }
    }
}
