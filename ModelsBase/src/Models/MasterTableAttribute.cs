using System;

namespace Models
{
    /// <summary>
    /// Names the table (and its schema) of the master record that a detail model belongs to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class MasterTableAttribute : Attribute
    {
        public MasterTableAttribute(string name, string schema)
        {
            Name = name;
            Schema = schema;
        }

        public string Name { get; }

        public string Schema { get; }
    }
}
