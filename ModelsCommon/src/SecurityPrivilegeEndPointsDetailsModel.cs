/*
 * Link row that pairs one privilege with one endpoint by their ids, and has its own Id.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class SecurityPrivilegeEndPointsDetailsModel
    {
        public int Id { get; set; }
        public int SecurityPrivilegeEndPointId { get; set; }
        public int SecurityPrivilegeId { get; set; }
    }
}
