/*
 * A section offered for an event, with its code, name and checked flag.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class EventSectionModel
    {
        public string SectionCode { get; set; }
        public string SectionName { get; set; }
        public bool IsChecked { get; set; }
    }
}
