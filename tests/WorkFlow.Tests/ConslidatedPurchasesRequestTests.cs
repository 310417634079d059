using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.SessionState;
using ERPWeb.Areas.Inventory.IServices;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Areas.WorkFlow.Controllers;
using Kendo.Mvc.UI;
using Models.ERP.INV;
using Models.WorkFlow.ApiDto;
using Xunit;

namespace WorkFlow.Tests
{
    /// <summary>
    /// A consolidated purchases request sums up purchase requests: each line is turned into the item's default
    /// unit through the factor of the unit it was asked in.
    /// </summary>
    public class ConslidatedPurchasesRequestTests
    {
        [Fact]
        public async Task SummaryLinesAreConvertedToTheItemsDefaultUnitByTheirUnitsFactor()
        {
            var context = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("test", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current = context;
            var workFlow = new Api(typeof(IApiWorkFlowService));
            workFlow.Responses["GetSummaryDetailsOfPurchasesRequests"] = new List<PurchasesRequestDetailsModel>
            {
                new PurchasesRequestDetailsModel { ItemCardCode = 7, ItemUnitCode = 2, Quantity = 3 }
            };
            var inventory = new Api(typeof(IApiInventoryService));
            inventory.Responses["GetItemCardsByCodesList"] = new List<ItemCardModel>
            {
                new ItemCardModel
                {
                    // Worked case: the summary line asks for 3 of unit 2 (Box, factor 12), so in
                    // default unit 1 (Sheet, factor 1) it becomes 3 × 12 = 36, the value the
                    // assertions expect.
                    ItemCardCode = 7, Name = "Paper",
                    ItemCardUnit = new List<ItemCardUnitModel>
                    {
                        new ItemCardUnitModel { ItemUnitCode = 1, Factor = 1, IsDefault = true, ItemUnit = new ItemUnitModel { Name = "Sheet" } },
                        new ItemCardUnitModel { ItemUnitCode = 2, Factor = 12, ItemUnit = new ItemUnitModel { Name = "Box" } }
                    }
                }
            };
            var controller = new ConslidatedPurchasesRequestController((IApiWorkFlowService)workFlow.GetTransparentProxy(), (IApiInventoryService)inventory.GetTransparentProxy());
            controller.ControllerContext = new ControllerContext(new HttpContextWrapper(context), new System.Web.Routing.RouteData(), controller);
            controller.ViewBag.IsRTL = false;

            // The summary call comes first, because the grid read below returns the lines this
            // call produced.
            await controller.GetSummaryDetailsOfPurchasesRequests(new List<int> { 3 });
            // The grid action's JSON data is a Kendo DataSourceResult, and an empty
            // DataSourceRequest sets no paging or filter, so every summed line comes back.
            var grid = (DataSourceResult)((JsonResult)controller.GridConslidatedPurchasesRequestDetail_Read(new DataSourceRequest())).Data;

            // Assert.Single fails if the summary yields no lines or more than one, so the
            // conversion must not split or duplicate the line.
            var line = Assert.Single(grid.Data.Cast<PurchasesRequestDetailsModel>());
            Assert.Equal(36m, line.Quantity);
            Assert.Equal(1, line.ItemUnitCode);
            Assert.Equal("Sheet", line.UnitName);
            HttpContext.Current = null;
        }

        /// <summary>
        /// Stands in for a back-end service: answers each call as succeeded, with the response given for its
        /// method name, or as not succeeded with the failure message when one is set; a property that is itself a
        /// service gets its own stand-in.
        /// </summary>
        internal sealed class Api : RealProxy
        {
            /// <summary>
            /// Responses are keyed by method name only, so overloads of one name share a response;
            /// a method with no entry gets an envelope whose Response is left at its default.
            /// </summary>
            public Dictionary<string, object> Responses { get; } = new Dictionary<string, object>();

            public string FailureMessage { get; set; }

            public Api(Type service) : base(service) { }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (MethodInfo)call.MethodBase;
                object reply = null;
                if (method.IsSpecialName)
                {
                    if (method.ReturnType.IsInterface)
                        reply = new Api(method.ReturnType) { FailureMessage = FailureMessage }.GetTransparentProxy();
                }
                else if (method.ReturnType.IsGenericType && method.ReturnType.GetGenericTypeDefinition() == typeof(Task<>))
                {
                    // The envelope is the T of Task<T> and needs a public parameterless
                    // constructor for Activator.CreateInstance.
                    Type envelope = method.ReturnType.GetGenericArguments()[0];
                    object value = Activator.CreateInstance(envelope);
                    // IsSucceded and Message are set only when the envelope has them, through ?.;
                    // Response has no such check, so a response given for an envelope without that
                    // property throws.
                    envelope.GetProperty("IsSucceded")?.SetValue(value, FailureMessage == null);
                    envelope.GetProperty("Message")?.SetValue(value, FailureMessage);
                    if (Responses.TryGetValue(method.Name, out object response))
                        envelope.GetProperty("Response").SetValue(value, response);
                    // Task.FromResult closed over the envelope type hands the caller an already
                    // completed Task<T>.
                    reply = typeof(Task).GetMethod("FromResult").MakeGenericMethod(envelope).Invoke(null, new[] { value });
                }
                // Any other method, including one returning a plain Task, gets null as its return
                // value; no out arguments are passed back.
                return new ReturnMessage(reply, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
