/*
 * Data holder with one nullable type code, so it may be unset.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class HealthIDTypeModel
    {
        public int? HealthIDTypeCode { get; set; }
    }
}
