using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class ParameterModel
    {
        public int? ParameterCode { get; set; }
    }
}
