/*
 * Holds one parameter of a job offer: its value in up to three forms, its names in two languages,
 * an optional type and an optional order number.
 */
using System.ComponentModel.DataAnnotations;

namespace Models.WorkFlow
{
    #region WFJobOfferDetailModel

    public class WFJobOfferDetailModel
    {
        public int JobOfferDetailCode { get; set; }
        public int JobOfferCode { get; set; }
        public int JobOfferParameterCode { get; set; }
        public string ParameterValue { get; set; }
        public string ParameterName { get; set; }
        public string ParameterNameAr { get; set; }
        public byte? ParameterType { get; set; }
        public int? OrderNo { get; set; }
        public string ParameterValue2 { get; set; }
        public string ParameterValueEn { get; set; }
    }
    #endregion
}
