/*
 * Data record for a religion keyed by a byte code, so at most 256 distinct codes fit; creator and
 * creation date are required, while the modification fields may be null.
 */
namespace DAL.Common
{
    using System;
    
    public partial class Religion
    {
        public byte ReligionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public Nullable<System.DateTime> MDT { get; set; }
        public int CreatedBy { get; set; }
        public System.DateTime CreationDate { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTime> ModificationDate { get; set; }
    }
}
