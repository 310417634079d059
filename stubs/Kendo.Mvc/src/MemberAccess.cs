// Part of the Kendo.Mvc stand-in: builds item.A.B for a grid's member path; a null on the way gives null
// (so in-memory lists don't throw; a database query reads it as the same null).
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Kendo.Mvc.Extensions
{
    internal static class MemberAccess
    {
        public static Expression Build(Expression instance, string path)
        {
            Expression current = instance;
            Expression guard = null;
            foreach (var name in path.Split('.'))
            {
                var property = FindMember(current.Type, name);
                if (property == null)
                    throw new ArgumentException("Invalid property or field - '" + name + "' for type: " + current.Type.Name);

                if (current != instance && !current.Type.IsValueType)
                {
                    var isNull = Expression.Equal(current, Expression.Constant(null, current.Type));
                    guard = guard == null ? isNull : Expression.OrElse(guard, isNull);
                }
                current = Expression.MakeMemberAccess(current, property);
            }

            if (guard == null)
                return current;

            var type = current.Type.IsValueType && Nullable.GetUnderlyingType(current.Type) == null
                ? typeof(Nullable<>).MakeGenericType(current.Type)
                : current.Type;
            return Expression.Condition(guard, Expression.Constant(null, type), Expression.Convert(current, type));
        }

        private static MemberInfo FindMember(Type type, string name)
        {
            // the most derived member first (a model may hide a base property with 'new'), exact case first
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            foreach (var comparison in new[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase })
            {
                for (var t = type; t != null; t = t.BaseType)
                {
                    foreach (var property in t.GetProperties(flags))
                        if (property.GetIndexParameters().Length == 0 && string.Equals(property.Name, name, comparison))
                            return property;
                    foreach (var field in t.GetFields(flags))
                        if (string.Equals(field.Name, name, comparison))
                            return field;
                }
            }
            return null;
        }
    }
}
