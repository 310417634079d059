/*
 * Holds only a byte? VacationCollectCode, which is 0 to 255 or null.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class VacationCollectTypeModel
    {
        public byte? VacationCollectCode { get; set; }
    }
}
