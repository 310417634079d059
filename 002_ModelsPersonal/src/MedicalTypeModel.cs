/*
 * Data holder with one nullable medical type code, so it may be unset.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class MedicalTypeModel
    {
        public int? MedicalTypeCode { get; set; }
    }
}
