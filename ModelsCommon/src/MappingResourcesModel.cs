/*
 * A mapping resource with its code, the code of the table it belongs to, and English and Arabic
 * names.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class MappingResourcesModel
    {
        public int MappingResourceCode { get; set; }
        public int TableCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
