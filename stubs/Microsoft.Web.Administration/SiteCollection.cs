// Part of the IIS management stand-in: the web sites of the server (none here until added).
using System.Collections.ObjectModel;

namespace Microsoft.Web.Administration
{
    public class SiteCollection : Collection<Site>
    {
        public Site Add(string name, string bindingProtocol, string bindingInformation, string physicalPath)
        {
            var site = new Site { Name = name };
            Add(site);
            return site;
        }
    }
}
