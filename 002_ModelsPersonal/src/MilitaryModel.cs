/*
 * Data holder for a nullable military code and its text serial.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class MilitaryModel
    {
        public int? MilitaryCode { get; set; }
        public string Serial { get; set; }
    }
}
