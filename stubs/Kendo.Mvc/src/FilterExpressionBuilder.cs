// Part of the Kendo.Mvc stand-in: turns filter descriptors into a predicate over the grid's rows. As in Kendo,
// text comparisons ignore case, and a value from the query is converted to the member's type.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;

namespace Kendo.Mvc.Extensions
{
    internal static class FilterExpressionBuilder
    {
        private static readonly System.Reflection.MethodInfo ToLower = typeof(string).GetMethod("ToLower", Type.EmptyTypes);
        private static readonly System.Reflection.MethodInfo ToStringMethod = typeof(object).GetMethod("ToString", Type.EmptyTypes);
        private static readonly System.Reflection.MethodInfo Compare =
            typeof(string).GetMethod("Compare", new[] { typeof(string), typeof(string) });

        public static Expression<Func<T, bool>> Build<T>(IList<IFilterDescriptor> filters)
        {
            if (filters == null || filters.Count == 0)
                return null;

            var parameter = Expression.Parameter(typeof(T), "item");
            Expression body = null;
            foreach (var filter in filters)
            {
                var part = Build(parameter, filter);
                if (part != null)
                    body = body == null ? part : Expression.AndAlso(body, part);
            }
            return body == null ? null : Expression.Lambda<Func<T, bool>>(body, parameter);
        }

        private static Expression Build(ParameterExpression parameter, IFilterDescriptor filter)
        {
            if (filter is CompositeFilterDescriptor composite)
            {
                Expression body = null;
                foreach (var child in composite.FilterDescriptors)
                {
                    var part = Build(parameter, child);
                    if (part == null)
                        continue;
                    body = body == null
                        ? part
                        : composite.LogicalOperator == FilterCompositionLogicalOperator.Or
                            ? Expression.OrElse(body, part)
                            : Expression.AndAlso(body, part);
                }
                return body;
            }

            return filter is FilterDescriptor single ? Build(parameter, single) : null;
        }

        private static Expression Build(ParameterExpression parameter, FilterDescriptor filter)
        {
            var member = MemberAccess.Build(parameter, filter.Member);
            var type = member.Type;
            var canBeNull = !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
            var isNull = canBeNull ? Expression.Equal(member, Expression.Constant(null, type)) : (Expression)Expression.Constant(false);

            switch (filter.Operator)
            {
                case FilterOperator.IsNull:
                    return isNull;
                case FilterOperator.IsNotNull:
                    return Expression.Not(isNull);
                case FilterOperator.IsEmpty:
                    return Expression.Equal(AsText(member), Expression.Constant(""));
                case FilterOperator.IsNotEmpty:
                    return Expression.NotEqual(AsText(member), Expression.Constant(""));
                case FilterOperator.IsNullOrEmpty:
                    return Expression.OrElse(isNull, Expression.Equal(AsText(member), Expression.Constant("")));
                case FilterOperator.IsNotNullOrEmpty:
                    return Expression.Not(Expression.OrElse(isNull, Expression.Equal(AsText(member), Expression.Constant(""))));
                case FilterOperator.Contains:
                case FilterOperator.DoesNotContain:
                case FilterOperator.StartsWith:
                case FilterOperator.EndsWith:
                    return TextOperation(member, isNull, canBeNull, filter);
            }

            if (type == typeof(string))
            {
                var text = Convert.ToString(filter.Value, CultureInfo.InvariantCulture);
                if (filter.Value == null)
                    return Comparison(filter.Operator, member, Expression.Constant(null, type));
                var left = Expression.Condition(isNull, Expression.Constant(null, type), Expression.Call(member, ToLower));
                var right = Expression.Constant(text.ToLower());
                if (filter.Operator == FilterOperator.IsEqualTo || filter.Operator == FilterOperator.IsNotEqualTo)
                    return Comparison(filter.Operator, left, right);
                return Comparison(filter.Operator, Expression.Call(Compare, left, right), Expression.Constant(0));
            }

            if (filter.Value == null && !canBeNull)
                return Expression.Constant(filter.Operator == FilterOperator.IsNotEqualTo);
            var value = ConvertValue(filter.Value, type);
            return Comparison(filter.Operator, member, Expression.Constant(value, type));
        }

        private static Expression TextOperation(Expression member, Expression isNull, bool canBeNull, FilterDescriptor filter)
        {
            var text = (Convert.ToString(filter.Value, CultureInfo.InvariantCulture) ?? "").ToLower();
            var method = typeof(string).GetMethod(
                filter.Operator == FilterOperator.StartsWith ? "StartsWith"
                : filter.Operator == FilterOperator.EndsWith ? "EndsWith" : "Contains",
                new[] { typeof(string) });
            var test = Expression.Call(Expression.Call(AsText(member), ToLower), method, Expression.Constant(text));
            if (filter.Operator == FilterOperator.DoesNotContain)
                return canBeNull ? Expression.OrElse(isNull, Expression.Not(test)) : (Expression)Expression.Not(test);
            return canBeNull ? Expression.AndAlso(Expression.Not(isNull), test) : (Expression)test;
        }

        private static Expression AsText(Expression member)
        {
            return member.Type == typeof(string) ? member : Expression.Call(member, ToStringMethod);
        }

        private static Expression Comparison(FilterOperator filterOperator, Expression left, Expression right)
        {
            switch (filterOperator)
            {
                case FilterOperator.IsEqualTo:
                    return Expression.Equal(left, right);
                case FilterOperator.IsNotEqualTo:
                    return Expression.NotEqual(left, right);
                case FilterOperator.IsLessThan:
                    return Expression.LessThan(left, right);
                case FilterOperator.IsLessThanOrEqualTo:
                    return Expression.LessThanOrEqual(left, right);
                case FilterOperator.IsGreaterThan:
                    return Expression.GreaterThan(left, right);
                case FilterOperator.IsGreaterThanOrEqualTo:
                    return Expression.GreaterThanOrEqual(left, right);
                default:
                    throw new NotSupportedException("Filter operator " + filterOperator + " is not supported here.");
            }
        }

        private static object ConvertValue(object value, Type type)
        {
            if (value == null)
                return null;
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value))
                return value;
            if (target.IsEnum)
                return value is string name ? Enum.Parse(target, name, true) : Enum.ToObject(target, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            if (target == typeof(Guid))
                return new Guid(value.ToString());
            if (target == typeof(DateTimeOffset))
                return new DateTimeOffset(Convert.ToDateTime(value, CultureInfo.InvariantCulture));
            if (target == typeof(TimeSpan))
                return TimeSpan.Parse(value.ToString(), CultureInfo.InvariantCulture);
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }
    }
}
