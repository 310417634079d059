/*
 * A position group's code and name with an IsSelected flag for choice lists.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class PositionGroupViewModel
    {
        public bool IsSelected { get; set; }
        public int PositionGroupCode { get; set; }
        public string PositionGroupName { get; set; }
    }
}
