using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ResidenceTypeModel
    {
        public int ResidenceTypeCode { get; set; }
    }
}
