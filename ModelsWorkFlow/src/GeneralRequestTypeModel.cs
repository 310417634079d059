/*
 * Describes a general request type by its code and names, and flags whether its subject must be
 * filled.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class GeneralRequestTypeModel
    {
        public int? GeneralRequestTypeCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public bool IsSubjectMandatory { get; set; }
    }
}
