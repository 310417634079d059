/*
 * A section group as a selectable item: its int code, its name and an IsSelected flag.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class SectionGroupViewModel
    {
        public bool IsSelected { get; set; }
        public int SectionGroupCode { get; set; }
        public string SectionGroupName { get; set; }
    }
}
