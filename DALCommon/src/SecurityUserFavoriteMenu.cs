/*
 * A user's favourite menu entry: OrderNo gives an int sort position and IsMobile splits mobile
 * entries from the others, both stored per row.
 */
namespace DAL.Common
{
    public partial class SecurityUserFavoriteMenu
    {
        public int SecurityUserFavoriteMenuCode { get; set; }
        public int SecurityUserCode { get; set; }
        public int SystemMenuCode { get; set; }
        public int OrderNo { get; set; }
        public bool IsMobile { get; set; }
    
        public virtual SecurityUser SecurityUser { get; set; }
        public virtual SystemMenu SystemMenu { get; set; }
    }
}
