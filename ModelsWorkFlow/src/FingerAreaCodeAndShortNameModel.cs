/*
 * Pairs a finger area code with a single Name string.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class FingerAreaCodeAndShortNameModel
    {
        public int FingerAreaCode { get; set; }
        public string Name { get; set; }
    }
}
