// Part of the Telerik Reporting stand-in: an axis scale of categories.
namespace Telerik.Reporting
{
    public class CategoryScale : Scale
    {
    }
}
