/*
 * A branch of the client with an id, an optional code, and the names Name and NameAr.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class ClientBranchModel
    {
        public int BranchId { get; set; }
        public int? BranchCode { get; set; }
        public string Name { get; set; }
        public string NameAr { get; set; }
    }
}
