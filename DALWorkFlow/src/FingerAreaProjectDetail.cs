/*
 * Joins a finger area to a finger area project by their two integer codes.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class FingerAreaProjectDetail
    {
        public int FingerAreaCode { get; set; }
        public int FingerAreaProjectsCode { get; set; }
    }
}
