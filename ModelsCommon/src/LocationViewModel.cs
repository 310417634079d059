using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class LocationViewModel
    {
        public bool IsSelected { get; set; }
        public int LocationCode { get; set; }
        public string LocationName { get; set; }
    }
}
