/*
 * Holds a marital status change row with a nullable code and a nullable effect date.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal.PersonalApi
{
    public class ChangeMaritalStatusGridApiModel
    {
        public int? ChangeMaritalStatusCode { get; set; }
        public DateTime? EffectDate { get; set; }
    }
}
