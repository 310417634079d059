/*
 * Holds an optional vacation calculation code together with its serial as a string.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class VacationCalculationMethodsModel
    {
        public int? VacationCalcCode { get; set; }
        public string Serial { get; set; }
    }
}
