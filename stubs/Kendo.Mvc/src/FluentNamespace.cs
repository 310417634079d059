// Part of the Kendo.Mvc stand-in. The controllers import Kendo.Mvc.UI.Fluent (the widgets' HTML builders of
// the views); no builder is called from code, so this replacement only gives the namespace.
namespace Kendo.Mvc.UI.Fluent
{
    internal static class FluentNamespace
    {
    }
}
