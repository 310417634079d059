/*
 * Model binder that returns a request value as a string with surrounding whitespace trimmed, and
 * respects the request-validation settings.
 */
using System.Web.Mvc;

namespace ERPWeb
{
    public class TrimStringModelBinder : IModelBinder
    {
        public object BindModel(ControllerContext controllerContext,
        ModelBindingContext bindingContext)
        {
            var request = controllerContext.Controller.ValidateRequest &&
                          bindingContext.ModelMetadata.RequestValidationEnabled;

            var unvalidatedValueProvider = bindingContext.ValueProvider as IUnvalidatedValueProvider;
            // Validation is skipped when the controller or the model metadata disables it.
            var valueProviderResult = unvalidatedValueProvider != null
               ? unvalidatedValueProvider.GetValue(bindingContext.ModelName, !request)
               : bindingContext.ValueProvider.GetValue(bindingContext.ModelName);

            var attemptedValue = valueProviderResult?.AttemptedValue;
            // Null, empty and all-whitespace values come back unchanged, while " ab " becomes
            // "ab".
            if (!string.IsNullOrWhiteSpace(attemptedValue))
                return attemptedValue.Trim();

            return attemptedValue;
        }
    }
}
