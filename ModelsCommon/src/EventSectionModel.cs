using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class EventSectionModel
    {
        public int SectionCode { get; set; }
    }
}
