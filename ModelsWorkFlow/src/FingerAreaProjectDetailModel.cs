/*
 * Refers to a finger area project by its nullable code only.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class FingerAreaProjectDetailModel
    {
        public int? FingerAreaProjectsCode { get; set; }
    }
}
