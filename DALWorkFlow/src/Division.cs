/*
 * Holds one division row: its string code plus English and Arabic names.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class Division
    {
        public string DivisionCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}
