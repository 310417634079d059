/*
 * A division group offered as a selectable choice: integer code, display name and selection flag.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class DivisionGroupViewModel
    {
        public int DivisionGroupCode { get; set; }
        public string DivisionGroupName { get; set; }
        public bool IsSelected { get; set; }
    }
}
