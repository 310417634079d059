/*
 * Holds only a nullable test type code, null when unset.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class TestTypeModel
    {
        public int? TestTypeCode { get; set; }
    }
}
