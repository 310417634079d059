/*
 * Carries a password policy row: English and Arabic names, creation and modification audit fields,
 * an integer count and three flags for numbers, characters and symbols.
 */
using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    public class PasswordPolicyModel : IAuditModel
    {
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime ModificationDate { get; set; }
        /// <summary>
        /// Nullable, unlike CreatedBy, so it can stay empty.
        /// </summary>
        public int? ModifiedBy { get; set; }
        public int? PasswordPolicyCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool SecurityPasswordCharacters { get; set; }
        public int SecurityPasswordCount { get; set; }
        public bool SecurityPasswordNumber { get; set; }
        public bool SecurityPasswordSymbols { get; set; }
    }
}
