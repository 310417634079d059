/*
 * A journal type with its serial and names. Audit is not initialised, so it is null on a new
 * instance.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.GL
{
    public class JournalTypeModel
    {
        public int? JournalTypeCode { get; set; }
        public string SerialNo { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public global::Models.Base.CreateModifyModel Audit { get; set; }
    }
}
