using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class CountryModel
    {
        public int? CountryCode { get; set; }
    }
}
