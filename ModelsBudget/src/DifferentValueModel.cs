/*
 * Data holder with only a nullable DifferentValueCode and the audit record.
 */
using System;
using System.Collections.Generic;

namespace Models.Budget
{
    public class DifferentValueModel
    {
        public int? DifferentValueCode { get; set; }
        public global::Models.Base.CreateModifyModel Audit { get; set; }
    }
}
