/*
 * Holds a single flag, AlertExpireDelegateSeen, for alert notifications.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class AlertNotification
    {
        public bool AlertExpireDelegateSeen { get; set; }
    }
}
