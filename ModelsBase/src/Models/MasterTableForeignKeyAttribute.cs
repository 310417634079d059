using System;

namespace Models
{
    /// <summary>
    /// Names the property of a detail model that holds the key of its master record.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class MasterTableForeignKeyAttribute : Attribute
    {
        public MasterTableForeignKeyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
