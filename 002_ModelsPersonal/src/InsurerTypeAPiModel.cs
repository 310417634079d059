/*
 * Data holder for a nullable byte code (0 to 255) and a text serial.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class InsurerTypeAPiModel
    {
        public byte? InsuranceCode { get; set; }
        public string Serial { get; set; }
    }
}
