/*
 * Country configuration keyed by a nullable CountryConfigrationId.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class CountryConfigrationModel
    {
        public int? CountryConfigrationId { get; set; }
    }
}
