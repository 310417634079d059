/*
 * Holds the band salary and factor type lookup lists returned together in one object.
 */
using System;
using System.Collections.Generic;

namespace Models.Recruitment
{
    public class FactorTypeAndBandSalaryModel
    {
        public List<BandSalaryModel> BandSalary { get; set; }
        public List<FactorTypeLookupModel> FactorType { get; set; }
    }
}
