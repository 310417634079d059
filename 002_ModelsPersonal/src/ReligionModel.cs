/*
 * Data holder with one nullable religion code, so it may be unset.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class ReligionModel
    {
        public int? ReligionCode { get; set; }
    }
}
