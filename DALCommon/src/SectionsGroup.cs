/*
 * Section group record with names, a nullable closed flag and a nullable MDT timestamp; Section
 * carries a nullable SectionGroupCode of the same int type.
 */
namespace DAL.Common
{
    using System;
    
    public partial class SectionsGroup
    {
        public int SectionGroupCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public Nullable<bool> Closed { get; set; }
        public Nullable<System.DateTime> MDT { get; set; }
    }
}
