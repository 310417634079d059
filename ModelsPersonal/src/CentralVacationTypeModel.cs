/*
 * Holds only a nullable byte vacation code, so codes range 0 to 255.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class CentralVacationTypeModel
    {
        public byte? VacationCode { get; set; }
    }
}
