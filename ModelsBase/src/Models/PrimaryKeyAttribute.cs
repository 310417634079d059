using System;

namespace Models
{
    /// <summary>
    /// Names the key property of a model, so audit entries can say which record changed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class PrimaryKeyAttribute : Attribute
    {
        public PrimaryKeyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
