/*
 * A division offered as a selectable list item: string code, display name and selection flag.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class DivisionViewModel
    {
        public string DivisionCode { get; set; }
        public string DivisionName { get; set; }
        public bool IsSelected { get; set; }
    }
}
