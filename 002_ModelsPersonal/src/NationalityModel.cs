/*
 * Data holder for a non-nullable nationality code and a text serial.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class NationalityModel
    {
        public int NationalityCode { get; set; }
        public string Serial { get; set; }
    }
}
