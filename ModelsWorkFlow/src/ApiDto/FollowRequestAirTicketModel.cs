/*
 * Carries an air ticket attachment string together with the file's bytes.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class FollowRequestAirTicketModel
    {
        public string AirTicketAttachment { get; set; }
        public byte[] FileContent { get; set; }
    }
}
