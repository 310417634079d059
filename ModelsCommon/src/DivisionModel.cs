/*
 * A division with a string code and separate English and Arabic names.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class DivisionModel
    {
        public string Arabic_Name { get; set; }
        public string DivisionCode { get; set; }
        public string Name { get; set; }
    }
}
