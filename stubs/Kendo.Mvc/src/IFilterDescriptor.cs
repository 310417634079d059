// Part of the Kendo.Mvc stand-in: a filter of a grid request, a single condition or a group of them.
namespace Kendo.Mvc
{
    public interface IFilterDescriptor
    {
    }
}
