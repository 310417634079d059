/*
 * A circular or decision with its event date, whether it is still a draft, and its attached files.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class CircularsDecisionModel
    {
        public int? CircularsDecisionCode { get; set; }
        public List<CircularsDecisionFileModel> CircularsDecisionFilesNavigations { get; set; }
        public DateTime EventDate { get; set; }
        public bool IsDraft { get; set; }
    }
}
