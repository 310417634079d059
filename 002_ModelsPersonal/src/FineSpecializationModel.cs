/*
 * Data holder for a nullable code and its text serial.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class FineSpecializationModel
    {
        public int? FineSpecializationCode { get; set; }
        public string Serial { get; set; }
    }
}
