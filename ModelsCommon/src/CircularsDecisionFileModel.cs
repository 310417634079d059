using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class CircularsDecisionFileModel
    {
        public string FilePath { get; set; }
    }
}
