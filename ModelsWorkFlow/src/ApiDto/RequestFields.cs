/*
 * Text fields for a request: its date as a string, the signatory's name and its Ar form, and the
 * receiving user's name in English and Arabic.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class RequestFields
    {
        public string RequestDate { get; set; }
        public string SignatoryName { get; set; }
        public string SignatoryNameAr { get; set; }
        public string ReceiverUserNameEn { get; set; }
        public string ReceiverUserNameAr { get; set; }
    }
}
