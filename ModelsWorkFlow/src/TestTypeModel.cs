/*
 * Holds one test type: a nullable code with its English and Arabic names.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class TestTypeModel
    {
        public int? TestTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
