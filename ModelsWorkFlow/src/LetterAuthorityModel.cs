/*
 * Holds one letter authority: a nullable code, an Arabic name and a second name, and nullable
 * audit fields for who created and last modified it and when.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class LetterAuthorityModel
    {
        public int? LetterAuthorityCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public int? Audit_CreatedBy { get; set; }
        public DateTime? Audit_CreationDate { get; set; }
        public int? Audit_ModifiedBy { get; set; }
        public DateTime? Audit_ModificationDate { get; set; }
    }
}
