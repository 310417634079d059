/*
 * Holds a job type: its integer code with English and Arabic names.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class Rec_JobType
    {
        public string Arabic_Name { get; set; }
        public int JobTypeCode { get; set; }
        public string Name { get; set; }
    }
}
