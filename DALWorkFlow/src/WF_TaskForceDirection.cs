/*
 * Task-force direction look-up with an Arabic_Name and a Name for each code.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_TaskForceDirection
    {
        public int TaskForceDirectionCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}
