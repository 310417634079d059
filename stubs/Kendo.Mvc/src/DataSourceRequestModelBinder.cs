// Part of the Kendo.Mvc stand-in: reads page, pageSize, sort ("Name-asc~Id-desc"), filter
// ("Name~contains~'x'~and~Id~eq~2") and group from the request into a DataSourceRequest.
using System.Web.Mvc;
using Kendo.Mvc.Infrastructure;

namespace Kendo.Mvc.UI
{
    public class DataSourceRequestModelBinder : IModelBinder
    {
        public string Prefix { get; set; }

        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            var request = new DataSourceRequest();

            if (TryGetValue(bindingContext, "sort", out string sort))
                request.Sorts = DataSourceDescriptorSerializer.Deserialize<SortDescriptor>(sort);
            if (TryGetValue(bindingContext, "page", out string page) && int.TryParse(page, out int pageNumber))
                request.Page = pageNumber;
            if (TryGetValue(bindingContext, "pageSize", out string pageSize) && int.TryParse(pageSize, out int size))
                request.PageSize = size;
            if (TryGetValue(bindingContext, "filter", out string filter))
                request.Filters = FilterDescriptorFactory.Create(filter);
            // Kendo's own binder also reads an aggregate key into the request; this stub reads
            // none, and its request has no place for aggregates.
            if (TryGetValue(bindingContext, "group", out string group))
                request.Groups = DataSourceDescriptorSerializer.Deserialize<GroupDescriptor>(group);

            return request;
        }

        private bool TryGetValue(ModelBindingContext bindingContext, string key, out string value)
        {
            if (!string.IsNullOrEmpty(Prefix))
                key = Prefix + "-" + key;

            var result = bindingContext.ValueProvider.GetValue(key);
            value = result?.AttemptedValue;
            return !string.IsNullOrEmpty(value);
        }
    }
}
