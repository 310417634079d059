using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.License
{
    /// <summary>
    /// A news item shown to all customers or to the customers linked to it.
    /// </summary>
    public class News
    {
        public News()
        {
            NewsCustomers = new HashSet<NewsCustomer>();
        }

        public int NewsCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public Nullable<DateTime> FromDate { get; set; }
        public Nullable<DateTime> ToDate { get; set; }
        public bool AllCustomers { get; set; }
        public bool AllUsers { get; set; }

        public virtual ICollection<NewsCustomer> NewsCustomers { get; set; }
    }
}
