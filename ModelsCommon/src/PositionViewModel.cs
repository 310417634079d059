/*
 * A position's string code and name with an IsSelected flag for choice lists.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class PositionViewModel
    {
        public bool IsSelected { get; set; }
        public string PositionCode { get; set; }
        public string PositionName { get; set; }
    }
}
