using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Reflection;

namespace DALTATOInfrastructureBase
{
    /// <summary>
    /// The key properties of an entity type as the context's model defines them.
    /// </summary>
    public static class EntityKeys
    {
        public static PropertyInfo[] KeyPropertiesOf<TEntity>(DbContext context) where TEntity : class
        {
            var objectContext = ((IObjectContextAdapter)context).ObjectContext;
            return objectContext.CreateObjectSet<TEntity>().EntitySet.ElementType.KeyMembers
                .Select(k => typeof(TEntity).GetProperty(k.Name))
                .ToArray();
        }

        public static object[] KeyValuesOf<TEntity>(DbContext context, TEntity entity) where TEntity : class
        {
            return KeyPropertiesOf<TEntity>(context).Select(p => p.GetValue(entity)).ToArray();
        }

        /// <summary>
        /// Whether every key property still holds its type's default value (0, null, empty
        /// Guid): the entity has not been stored yet.
        /// </summary>
        public static bool IsKeyUnset<TEntity>(DbContext context, TEntity entity) where TEntity : class
        {
            return KeyPropertiesOf<TEntity>(context).All(p =>
            {
                var value = p.GetValue(entity);
                return value == null || (p.PropertyType.IsValueType && value.Equals(Activator.CreateInstance(p.PropertyType)));
            });
        }
    }
}
