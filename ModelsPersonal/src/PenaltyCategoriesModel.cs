/*
 * Holds a penalty category as a nullable int code and two names; its serial field is named
 * PenaltyCategoriesSerial rather than Serial.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class PenaltyCategoriesModel
    {
        public int? PenaltyCategoryCode { get; set; }
        public string PenaltyCategoriesSerial { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
