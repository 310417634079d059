using System;
using System.Collections.Generic;

namespace Models.Common
{
    /// <summary>
    /// A table of the branch database with its schema (a schema alone when the table name is empty).
    /// </summary>
    public class SqlInterfaceTabelNameModel
    {
        public int SchemaId { get; set; }
        public string SchemaName { get; set; }
        public string TabelName { get; set; }
    }
}
