using System;
using System.Collections.Generic;

namespace Models.Common
{
    /// <summary>
    /// A row of a mapped table (position, section, nationality, city or contract) with the mapping
    /// resource it is tied to; a section has three: program (MappingCode), college and department.
    /// </summary>
    public class MappingDataModel
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int? MappingCode { get; set; }
        public int? CollegeMappingCode { get; set; }
        public int? DepartmentMappingCode { get; set; }
    }
}
