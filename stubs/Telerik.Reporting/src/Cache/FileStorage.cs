// Part of the Telerik Reporting stand-in: the report service's cache in files. The stand-in renderer keeps
// nothing between requests, so there is nothing to store.
using Telerik.Reporting.Cache.Interfaces;

namespace Telerik.Reporting.Cache.File
{
    public class FileStorage : IStorage
    {
    }
}
