/*
 * Department keyed by a string code, with English and Arabic names.
 */
using System;
using System.Collections.Generic;

namespace Models.BasicData
{
    public class DepartmentModel
    {
        public string DepartmentCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}
