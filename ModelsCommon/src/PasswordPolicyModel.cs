using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class PasswordPolicyModel
    {
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime ModificationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public string PasswordPolicyCode { get; set; }
        public bool SecurityPasswordCharacters { get; set; }
        public int SecurityPasswordCount { get; set; }
        public bool SecurityPasswordNumber { get; set; }
        public bool SecurityPasswordSymbols { get; set; }
    }
}
