/*
 * Holds one task force direction: its code with Arabic and English names.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class TaskForceDirectionModel
    {
        public int TaskForceDirectionCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}
