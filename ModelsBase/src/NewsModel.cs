using System;
using System.Collections.Generic;

namespace Models.Base
{
    /// <summary>
    /// A news item shown between two dates, to all customers and users or to the listed customers.
    /// </summary>
    public class NewsModel : IAuditModel
    {
        public int? NewsCode { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public bool AllCustomers { get; set; }

        public bool AllUsers { get; set; }

        /// <summary>
        /// True for news of the supplier (the basic database) rather than the branch's own.
        /// </summary>
        public bool FromDALTATO { get; set; }

        /// <summary>
        /// Customer codes the item is shown to when it is not for all customers.
        /// </summary>
        public List<int> Customers { get; set; }

        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
    }
}
