using System;

namespace Models.Base
{
    /// <summary>
    /// One item of a drop-down list: a numeric or text code and its display name.
    /// </summary>
    public class LookupModel
    {
        public int LookupCode { get; set; }

        /// <summary>
        /// Code for lists whose values are text rather than numbers.
        /// </summary>
        public string LookUpCodeStr { get; set; }

        public string LookupName { get; set; }

        public string LookupNameAr { get; set; }

        public string Color { get; set; }

        public DateTime? Date { get; set; }
    }
}
