/*
 * Holds a single general type code as an int and nothing else.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class TrackGeneralTypesModel
    {
        public int GeneralTypeCode { get; set; }
    }
}
