/*
 * Carries a social insurance job code, held as a string.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class SocialInsuranceJobModel
    {
        public string SocialInsuranceJobCode { get; set; }
    }
}
