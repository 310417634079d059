/*
 * Data holder for a nullable type code and its text serial.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class KeepingTypeModel
    {
        public int? KeepingTypeCode { get; set; }
        public string Serial { get; set; }
    }
}
