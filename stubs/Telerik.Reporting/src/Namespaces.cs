// Part of the Telerik Reporting stand-in. The report controllers import Telerik.Reporting.Web and
// Telerik.Reporting.Expressions (the viewer's web parts and the report expression functions); no type of them
// is used from code, so this replacement only gives the namespaces.
namespace Telerik.Reporting.Web
{
    internal static class WebNamespace
    {
    }
}

namespace Telerik.Reporting.Expressions
{
    internal static class ExpressionsNamespace
    {
    }
}
