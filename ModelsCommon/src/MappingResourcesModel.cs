using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class MappingResourcesModel
    {
        public int TableCode { get; set; }
    }
}
