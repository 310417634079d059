/*
 * Holds only a nullable scholarship type code, null when none is set.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ScholarshipTypeModel
    {
        public int? ScholarshipTypeCode { get; set; }
    }
}
