// Part of the Telerik Reporting stand-in. The report controllers import its members with 'using static' and
// call none of them, so the class stands here empty.
namespace Telerik.Reporting.Services
{
    public static class AssemblyResolver
    {
    }
}
