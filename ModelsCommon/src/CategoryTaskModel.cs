/*
 * A task category: a nullable code with English and Arabic names.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class CategoryTaskModel
    {
        public int? CategoryTaskCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
