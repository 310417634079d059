using System;
using System.Collections.Generic;

namespace Models.Common
{
    /// <summary>
    /// A column of a table of the branch database and its SQL type.
    /// </summary>
    public class SqlInterfaceColumnsNameModel
    {
        public string ColumnName { get; set; }
        public string DataType { get; set; }
    }
}
