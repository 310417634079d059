/*
 * Pairs a follow request code, which may be absent, with a closed flag.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class CloseFollowRequestModel
    {
        public bool IsClosed { get; set; }
        public int? FollowRequestCode { get; set; }
    }
}
