/*
 * Holds a single nationality code as an int and nothing else.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class TrackNationalitiesModel
    {
        public int NationalityCode { get; set; }
    }
}
