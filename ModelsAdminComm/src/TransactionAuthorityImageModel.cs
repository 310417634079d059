/*
 * Records which correspondence image went to an authority, for which location codes, and who sent
 * it when; the property named locationCode holds a list.
 */
using System;
using System.Collections.Generic;
namespace Models.AdminComm
{
    public class TransactionAuthorityImageModel
    {
        public int TransactionCode { get; set; }
        public int? AuthorityCode { get; set; }
        public List<byte?> locationCode { get; set; }
        public DateTime? SendImageDate { get; set; }
        public int? SendImageBy { get; set; }
    }
}
