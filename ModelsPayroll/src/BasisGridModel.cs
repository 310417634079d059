using System.Data.SqlClient;

namespace Models.Payroll
{
    /// <summary>
    /// Class BasisGridModel
    /// </summary>
    public class BasisGridModel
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
        /// Gets or sets a value indicating whether this <see cref="BasisGridModel"/> is
        /// closed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if closed; otherwise, <c>false</c>.
        /// </value>
        public bool Closed { get; set; }
    }
}
