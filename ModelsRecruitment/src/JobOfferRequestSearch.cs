/*
 * Search criteria for job offer requests: the user, an optional request type, and paging.
 */
using System;
using System.Collections.Generic;

namespace Models.Recruitment
{
    public class JobOfferRequestSearch
    {
        public int SrchUserId { get; set; }
        public int? SrchRequestType { get; set; }
        public DALTATOArchitectureBase.Paging.PagingRequest PagingRequest { get; set; }
    }
}
