using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class LabelsNameModel
    {
        public string Arabic_Name { get; set; }
        public string LabelKey { get; set; }
        public string Name { get; set; }
    }
}
