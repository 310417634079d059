namespace Models.Payroll
{
    /// <summary>
    /// Unlike BasisGridModel, this row carries Taxable and Insurable flags but no Closed flag.
    /// Insurable is a string while Taxable is a bool, so Insurable may hold values other than true
    /// or false, including null.
    /// </summary>
    public class BasisListModel
    {

        /// <summary>
        /// Gets or sets the band code.
        /// </summary>
        /// <value>
        /// The band code.
        /// </value>
        public int BandCode { get; set; }

        /// <summary>
        /// Gets or sets the name of the band.
        /// </summary>
        /// <value>
        /// The name of the band.
        /// </value>
        public string BandName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="BasisListModel" /> is taxable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if taxable; otherwise, <c>false</c>.
        /// </value>
        public bool Taxable { get; set; }

        /// <summary>
        /// Gets or sets the insurable.
        /// </summary>
        /// <value>
        /// The insurable.
        /// </value>
        public string Insurable { get; set; }
    }
}
