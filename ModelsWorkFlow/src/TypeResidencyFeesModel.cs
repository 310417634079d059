/*
 * Holds a residency fee type code with who last modified it and when.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class TypeResidencyFeesModel
    {
        public int TypeResidencyFeeCode { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
    }
}
