/*
 * Holds optional relative amounts for a health insurance family entry, linked to a non-nullable
 * HealthInsuranceTypeCode that is zero when unset.
 */
using System.ComponentModel.DataAnnotations;
using Models.Base;
namespace Models.Personal.BasicData
{
    public class HealthInsuranceFamilyModel
    {
        public int? HealthInsuranceFamilyCode { get; set; }
        public double? RelativeAmount { get; set; }
        public double? RelativeAmountOverage { get; set; }
        public int? HealthInsuranceTypeFamily { get; set; }
        public int HealthInsuranceTypeCode { get; set; }
    }
}
