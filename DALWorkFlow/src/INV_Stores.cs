/*
 * Holds only a store's integer code; no other store data lives here.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class INV_Stores
    {
        public int StoreCode { get; set; }
    }
}
