/*
 * Data holder with one nullable faculty code, so it may be unset.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class FacultyModel
    {
        public int? FacultyCode { get; set; }
    }
}
