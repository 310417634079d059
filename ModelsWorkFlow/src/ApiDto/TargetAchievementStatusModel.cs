/*
 * An achievement status with a nullable code, an Arabic_Name, a Name and a non-nullable decimal
 * factor.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class TargetAchievementStatusModel
    {
        public int? TargetAchievementStatusCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public decimal Factor { get; set; }
    }
}
