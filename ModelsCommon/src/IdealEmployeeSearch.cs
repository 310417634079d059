using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class IdealEmployeeSearch
    {
        public int SrchUserId { get; set; }
    }
}
