/*
 * Carries only a request type id.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class RequestTypeClosingExceptionModel
    {
        public int RequestTypeId { get; set; }
    }
}
