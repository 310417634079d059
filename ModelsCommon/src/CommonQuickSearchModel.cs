/*
 * Quick-search input: the search text, an optional country code, and whether a quick search is
 * asked for.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class CommonQuickSearchModel
    {
        public bool IsQuickSearch { get; set; }
        public int? SrcCountryCode { get; set; }
        public string SrchQuickSearch { get; set; }
    }
}
