/*
 * Three plain data shapes for band records: a grid row, a shorter list row, and search criteria
 * that extend QuickSearchModel.
 */
using Models.Base;
using System.Security.Principal;

namespace Models.Payroll.BasicData
{
    public class BasisGridModel
    {
        public int BandCode { get; set; }

        public string BandName { get; set; }

        public string SystemEffectName { get; set; }

        public string InsurableName { get; set; }

        public bool Closed { get; set; }

        /// <summary>
        /// Nullable here, unlike the plain bool Taxable on BasisListModel.
        /// </summary>
        public bool? Taxable { get; set; }
    }
    public class BasisListModel
    {
        public int BandCode { get; set; }

        public string BandName { get; set; }

        public bool Taxable { get; set; }

        public string Insurable { get; set; }
    }
    public class BasisSearchModel : QuickSearchModel
    {
        /// <summary>
        /// Nullable, so a search can leave the band code and system effect unset.
        /// </summary>
        public int? SrcBandCode { get; set; }

        public int? SrcSystemEffect { get; set; }

        public string SrcInsurable { get; set; }
    }
}
