/*
 * One general termination reason row: nullable code, written Nullable<int>, text serial and
 * English and Arabic names.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class GeneralTerminatedReasonGridModel
    {
        public Nullable<int> GeneralTerminatedCode { get; set; }
        public string Serial { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
