/*
 * One favourite menu of a user; OrderNo gives its place and IsSelected its checked state.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class SecurityUserFavoriteMenuModel
    {
        public bool IsSelected { get; set; }
        public int OrderNo { get; set; }
        public int SecurityUserCode { get; set; }
        public int SystemMenuCode { get; set; }
    }
}
