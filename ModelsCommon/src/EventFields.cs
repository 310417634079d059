/*
 * An event's display fields: title, description, coordinator, and start and end as plain strings.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class EventFields
    {
        public string CoordinatorName { get; set; }
        public string Description { get; set; }
        public string End { get; set; }
        public string Start { get; set; }
        public string Title { get; set; }
    }
}
