/*
 * Holds a condition category's code and names; IAuditModel marks it for audit logging.
 */
using System;
using System.Collections.Generic;

namespace Models.Base
{
    public class ConditionCategoryModel : IAuditModel
    {
        public int? ConditioncategoryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
