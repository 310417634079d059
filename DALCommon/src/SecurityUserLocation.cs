/*
 * Link row joining a user to a Location by its byte code; both ends have navigation references.
 */
namespace DAL.Common
{
    public partial class SecurityUserLocation
    {
        public int SecurityUserLocationCode { get; set; }
        public int SecurityUserCode { get; set; }
        public byte LocationCode { get; set; }
    
        public virtual Location Location { get; set; }
        public virtual SecurityUser SecurityUser { get; set; }
    }
}
