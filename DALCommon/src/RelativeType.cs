/*
 * Plain data record for a relative type with English and Arabic names, nullable creator and
 * modifier audit fields, an MDT timestamp, a serial string and a nullable closed flag.
 */
namespace DAL.Common
{
    using System;
    
    public partial class RelativeType
    {
        public int RelativeTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public Nullable<System.DateTime> MDT { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTime> CreationDate { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTime> ModificationDate { get; set; }
        public string Serial { get; set; }
        public Nullable<bool> Closed { get; set; }
    }
}
