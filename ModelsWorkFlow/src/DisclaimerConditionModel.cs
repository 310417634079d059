/*
 * Holds only a nullable disclaimer condition code, no other data.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class DisclaimerConditionModel
    {
        public int? DisclaimerConditionCode { get; set; }
    }
}
