using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.License
{
    /// <summary>
    /// Links a news item to one customer it is aimed at.
    /// </summary>
    public class NewsCustomer
    {
        public int NewsCustomerCode { get; set; }
        public int NewsCode { get; set; }
        public int CustomerCode { get; set; }

        public virtual News News { get; set; }
    }
}
