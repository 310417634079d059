// Part of the Kendo.Mvc stand-in: how the conditions of a filter group are joined.
namespace Kendo.Mvc
{
    public enum FilterCompositionLogicalOperator
    {
        And,
        Or
    }
}
