/*
 * Holds a year and a period number, the period stored as a byte.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class Closing
    {
        public int PYear { get; set; }
        public byte period { get; set; }
    }
}
