// Part of the Kendo.Mvc stand-in: [DataSourceRequest] on an action parameter binds it from the grid's query.
using System.Web.Mvc;

namespace Kendo.Mvc.UI
{
    public class DataSourceRequestAttribute : CustomModelBinderAttribute
    {
        public string Prefix { get; set; }

        public override IModelBinder GetBinder()
        {
            return new DataSourceRequestModelBinder { Prefix = Prefix };
        }
    }
}
