/*
 * Read state of one notification for one user.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class NotificationUserModel
    {
        public int UserCode { get; set; }
        public bool IsReaded { get; set; }
    }
}
