using System;
using System.Collections.Generic;

namespace Models.Common
{
    /// <summary>
    /// A table of the branch database that a drop-down filter takes its choices from.
    /// </summary>
    public class LookupTableModel
    {
        public string TableName { get; set; }
    }
}
