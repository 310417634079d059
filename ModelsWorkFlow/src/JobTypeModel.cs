/*
 * Names a job type by its JobTypeCode, Name and Arabic_Name.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class JobTypeModel
    {
        public string Arabic_Name { get; set; }
        public int JobTypeCode { get; set; }
        public string Name { get; set; }
    }
}
