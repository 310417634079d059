/*
 * A label key with its English and Arabic display text.
 */
using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    public class LabelsNameModel : IAuditModel
    {
        public string Arabic_Name { get; set; }
        public string LabelKey { get; set; }
        public string Name { get; set; }
    }
}
