// Part of the Telerik Reporting stand-in: the report service's cache of rendered documents.
namespace Telerik.Reporting.Cache.Interfaces
{
    public interface IStorage
    {
    }
}
