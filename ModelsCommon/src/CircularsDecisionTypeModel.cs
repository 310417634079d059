/*
 * A type of circular or decision, given by a nullable code with English and Arabic names.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class CircularsDecisionTypeModel
    {
        public int? CircularsDecisionTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
