/*
 * Group of request types, matched by RequestTypeGroupCode on WF_RequestType.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_RequestTypeGroup
    {
        public int RequestTypeGroupCode { get; set; }
    }
}
