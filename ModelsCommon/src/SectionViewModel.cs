/*
 * A section as a selectable item; unlike the group, its code is a string.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class SectionViewModel
    {
        public bool IsSelected { get; set; }
        public string SectionCode { get; set; }
        public string SectionName { get; set; }
    }
}
