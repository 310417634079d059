// Part of the IIS management stand-in: the defaults of a site's applications.
namespace Microsoft.Web.Administration
{
    public class ApplicationDefaults
    {
        public string ApplicationPoolName { get; set; }
    }
}
