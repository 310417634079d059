/*
 * Pairs the user id to search by with the paging request.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class FollowRequestSearch
    {
        public int SrchUserId { get; set; }
        public DALTATOArchitectureBase.Paging.PagingRequest PagingRequest { get; set; }
    }
}
