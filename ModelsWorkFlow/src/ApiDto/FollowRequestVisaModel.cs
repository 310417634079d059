/*
 * Carries a visa attachment string together with the file's bytes.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class FollowRequestVisaModel
    {
        public string VisaAttachment { get; set; }
        public byte[] FileContent { get; set; }
    }
}
