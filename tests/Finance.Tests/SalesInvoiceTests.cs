/*
 * Drives the sales invoice and sales order controllers through the Site test host. The fake
 * services are RecordingApi objects whose canned answers are keyed by service method name; one
 * test uses the real ApiServiceSAL over IntegrationManager instead. NewInvoice opens a fresh
 * direct invoice, and the controller keeps its lines between calls, so each test opens first, then
 * adds lines, then reads them back through SalesInvoiceDetailsDirect_Read. Return-journal
 * privileges are checked by running the actions' permission filters directly on a context whose
 * request reports only POST.
 */
using TestSupport;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using DALTATO.Integration;
using ERPWeb.Areas.Inventory.IServices;
using ERPWeb.Areas.SAL.Controllers;
using ERPWeb.Areas.SAL.IServices;
using ERPWeb.Areas.SAL.Services;
using Kendo.Mvc.UI;
using Models.ERP.GL;
using Models.ERP.Resources.INV;
using Models.ERP.Resources.SAL;
using Models.ERP.SAL;
using Xunit;

namespace Finance.Tests
{
    /// <summary>
    /// Sales invoices (SalesInvoiceController, ApiServiceSAL, IntegrationManager): an invoice from a sales order needs
    /// the order, a direct one neither an order nor a price list; a direct invoice's lines take their discount (a rate
    /// of the amount or a value per unit) and the taxes of the new invoice; an item comes once at a price and once more
    /// only free of charge. A return's journal (SalesInvoiceReturnController) is posted or cancelled only with the
    /// return's save privileges.
    /// </summary>
    public class SalesInvoiceTests
    {
        /// <summary>A posted request, for the privilege filters, which read no more than its method.</summary>
        private sealed class PostContext : HttpContextBase
        {
            /// <summary>
            /// Only HttpMethod is overridden; any other HttpRequestBase member a filter touched
            /// would throw NotImplementedException, the base class default.
            /// </summary>
            private sealed class PostRequest : HttpRequestBase
            {
                public override string HttpMethod => "POST";
            }

            /// <summary>
            /// Made once per context, so every read of Request returns the same POST request.
            /// </summary>
            public override HttpRequestBase Request { get; } = new PostRequest();
        }

        /// <summary>A new direct invoice opened as its screen opens it, with a 15% first tax and two discount types.</summary>
        private static async Task<SalesInvoiceController> NewInvoice(Site site)
        {
            // InitializeSalesInvoice supplies the new invoice's first tax at 0.15.
            // GetDiscountTypeList supplies two discount types: code 1 takes 10% of the amount and
            // code 2 takes a value of 1 per unit.
            var sal = new RecordingApi<IApiServiceSAL>();
            sal.Responses["InitializeSalesInvoice"] = new SalesInvoiceModel { Tax1Type = new TaxesTypeModel { TaxRate = 0.15f, EffectOnSalesInvoice = 1 } };
            sal.Responses["GetDiscountTypeList"] = new List<DiscountTypeModel> { new DiscountTypeModel { DiscountTypeCode = 1, Rate = 0.1m }, new DiscountTypeModel { DiscountTypeCode = 2, Value = 1 } };
            var invoice = site.Controller(new SalesInvoiceController(sal.Service, new RecordingApi<IApiInventoryService>().Service, null));
            // The code 0 is encrypted and URL-encoded as it would be in a link, and the invoice
            // opened from it supplies the taxes that added lines take.
            await site.Ask(() => invoice.Save(HttpUtility.UrlEncode(EncryptionManager.EncryptUrl("0")), false));
            return invoice;
        }

        [Fact]
        public async Task An_invoice_is_added_at_the_back_end_and_one_from_a_sales_order_needs_the_order()
        {
            using (var site = new Site())
            {
                // The other two controller dependencies are null.
                var controller = site.Controller(new SalesInvoiceController(new ApiServiceSAL(new IntegrationManager()), null, null));
                var direct = await site.Ask(() => controller.Save(new SalesInvoiceModel { CustomerCode = 4, NetPrice = 51.75m }));
                // IsSalesOrder with no SalesOrderCode is refused with the order-required message.
                var withoutOrder = await site.Ask(() => controller.Save(new SalesInvoiceModel { CustomerCode = 4, IsSalesOrder = true }));
                // A new service instance reads what the back end kept, not controller state;
                // Assert.Single then proves the refused invoice left no row.
                var stored = (await site.Ask(() => new ApiServiceSAL(new IntegrationManager()).GetSalesInvoice()));

                Assert.Equal(true, Site.Json(direct, "success"));
                Assert.Equal(SaleRes.MsgSalesOrderCodeRequired, Site.Json(withoutOrder, "message"));
                Assert.Equal(4, Assert.Single(stored.Response).CustomerCode);
            }
        }

        [Fact]
        public void A_direct_invoice_is_valid_without_a_sales_order_or_price_list()
        {
            var direct = new SalesInvoiceModel { CustomerCode = 4 };
            var results = new List<ValidationResult>();
            // Passing true for validateAllProperties runs every property attribute, not only
            // Required.
            Validator.TryValidateObject(direct, new ValidationContext(direct), results, true);

            // Errors on other members may still occur; only the order and price-list fields are
            // ruled out.
            Assert.DoesNotContain(results, r => r.MemberNames.Contains("SalesOrderCode") || r.MemberNames.Contains("PriceListCode"));
        }

        [Fact]
        public async Task A_line_takes_its_discount_and_the_invoices_tax()
        {
            using (var site = new Site())
            {
                var invoice = await NewInvoice(site);
                // Item 7: 10 × 5 = 50, and type 1 takes 10%, so 5 off; 45 taxed at 15% gives 6.75,
                // for a total of 51.75.
                invoice.AddSalesInvoiceDetails(new SalesInvoiceDetailModel { ItemCardCode = 7, Quantity = 10, UnitPrice = 5, DiscountTypeCode = 1 });
                // Item 8: 4 × 5 = 20, and type 2 takes 1 per unit, so 4 off; 16 taxed at 15% gives
                // 2.4, for a total of 18.4.
                invoice.AddSalesInvoiceDetails(new SalesInvoiceDetailModel { ItemCardCode = 8, Quantity = 4, UnitPrice = 5, DiscountTypeCode = 2 });

                // The read returns a JsonResult wrapping a Kendo DataSourceResult; the assert
                // below also fixes the lines' order as added.
                var lines = ((DataSourceResult)((JsonResult)invoice.SalesInvoiceDetailsDirect_Read(new DataSourceRequest())).Data).Data.Cast<SalesInvoiceDetailModel>().ToList();

                Assert.Equal(new[] { (5m, 6.75m, 51.75m), (4m, 2.4m, 18.4m) }, lines.Select(l => (l.QuantityDiscountValue, l.Tax1TypeValue, l.TotalPrice)));
            }
        }

        [Fact]
        public async Task A_line_added_to_a_stored_direct_invoice_takes_the_invoices_tax()
        {
            using (var site = new Site())
            {
                var sal = new RecordingApi<IApiServiceSAL>();
                // Here the invoice comes from GetSalesInvoice, not InitializeSalesInvoice: it is
                // stored as code 5, with the same 15% tax and no lines.
                sal.Responses["GetSalesInvoice"] = new SalesInvoiceModel { SalesInvoiceCode = 5, Tax1Type = new TaxesTypeModel { TaxRate = 0.15f, EffectOnSalesInvoice = 1 }, SalesInvoiceDetails = new List<SalesInvoiceDetailModel>() };
                sal.Responses["GetDiscountTypeList"] = new List<DiscountTypeModel> { new DiscountTypeModel { DiscountTypeCode = 1, Rate = 0.1m } };
                var invoice = site.Controller(new SalesInvoiceController(sal.Service, new RecordingApi<IApiInventoryService>().Service, null));
                await site.Ask(() => invoice.Save(HttpUtility.UrlEncode(EncryptionManager.EncryptUrl("5")), false));
                invoice.AddSalesInvoiceDetails(new SalesInvoiceDetailModel { ItemCardCode = 7, Quantity = 10, UnitPrice = 5, DiscountTypeCode = 1 });

                var line = ((DataSourceResult)((JsonResult)invoice.SalesInvoiceDetailsDirect_Read(new DataSourceRequest())).Data).Data.Cast<SalesInvoiceDetailModel>().Single();

                // Same trace as a new invoice: 50 less 10% is 45, and 15% of 45 is 6.75.
                Assert.Equal(6.75m, line.Tax1TypeValue);
            }
        }

        [Fact]
        public async Task A_sales_orders_edit_form_opens_again_in_the_same_session()
        {
            using (var site = new Site())
            {
                var sal = new RecordingApi<IApiServiceSAL>();
                sal.Responses["GetSalesOrder"] = new SalesOrderModel { SalesOrderCode = 5, SalesOrderDetails = new List<SalesOrderDetailModel> { new SalesOrderDetailModel { ItemCardCode = 7, Quantity = 1 } } };
                var order = site.Controller(new SalesOrderController(sal.Service, new RecordingApi<IApiInventoryService>().Service, null, null));
                var id = HttpUtility.UrlEncode(EncryptionManager.EncryptUrl("5"));
                await site.Ask(() => order.Save(id));

                // The second opening uses the same encrypted id in the same Site.
                var again = await site.Ask(() => order.Save(id));

                // ViewResultBase covers both full and partial views; a redirect or JSON answer
                // fails.
                Assert.IsAssignableFrom<ViewResultBase>(again);
            }
        }

        [Fact]
        public async Task An_item_comes_first_at_a_price_then_once_more_free_and_no_more()
        {
            using (var site = new Site())
            {
                var invoice = await NewInvoice(site);

                // A free line is refused while the item has no priced line.
                var freeFirst = invoice.AddSalesInvoiceDetails(new SalesInvoiceDetailModel { ItemCardCode = 7, Quantity = 1, UnitPrice = 0 });
                var priced = invoice.AddSalesInvoiceDetails(new SalesInvoiceDetailModel { ItemCardCode = 7, Quantity = 1, UnitPrice = 5 });
                // A second priced line of the same item is refused.
                var pricedAgain = invoice.AddSalesInvoiceDetails(new SalesInvoiceDetailModel { ItemCardCode = 7, Quantity = 1, UnitPrice = 5 });
                var free = invoice.AddSalesInvoiceDetails(new SalesInvoiceDetailModel { ItemCardCode = 7, Quantity = 1, UnitPrice = 0 });
                // A third line, even a free one, is refused, and the message comes from the
                // store-transaction resources.
                var third = invoice.AddSalesInvoiceDetails(new SalesInvoiceDetailModel { ItemCardCode = 7, Quantity = 1, UnitPrice = 0 });

                Assert.Equal(SaleRes.NotAllowToAddFirstItemCardWithPriceZero, Site.Json(freeFirst, "message"));
                Assert.Equal(true, Site.Json(priced, "success"));
                Assert.Equal(SaleRes.NotAllowToRepeatItemCardWithPriceNotZero, Site.Json(pricedAgain, "message"));
                Assert.Equal(true, Site.Json(free, "success"));
                Assert.Equal(StoreTransactionRes.NotAllowToRepeatItemCardValidation, Site.Json(third, "message"));
            }
        }

        [Fact]
        public async Task A_line_with_a_fractional_price_is_removed()
        {
            using (var site = new Site())
            {
                var invoice = await NewInvoice(site);
                invoice.AddSalesInvoiceDetails(new SalesInvoiceDetailModel { ItemCardCode = 7, Quantity = 1, UnitPrice = 12.5m });
                // The action is found through MVC's ReflectedControllerDescriptor and run with its
                // parameters given by name, as a request would bind them.
                var remove = new ReflectedControllerDescriptor(typeof(SalesInvoiceController)).FindAction(invoice.ControllerContext, "RemoveSalesInvoiceDetail");

                remove.Execute(invoice.ControllerContext, new Dictionary<string, object> { { "itemCode", 7 }, { "unitPrice", 12.5m } });

                // An empty grid shows the line was matched on its fractional price 12.5.
                Assert.Empty(((DataSourceResult)((JsonResult)invoice.SalesInvoiceDetailsDirect_Read(new DataSourceRequest())).Data).Data);
            }
        }

        [Fact]
        public void A_returns_journal_is_not_posted_or_cancelled_with_the_view_privilege_alone()
        {
            using (new Site(22106))
            {
                foreach (var action in new[] { "SaveInvoiceReturnJournalHeader", "CancelInvoiceReturnJournalHeader" })
                {
                    // A fresh context per action keeps a result set for one action from passing
                    // the other's check.
                    var context = new ActionExecutingContext { HttpContext = new PostContext() };
                    // Every DALTATOPermissionActionAttribute on the action, inherited ones
                    // included, runs as it would before the action; the action's own code never
                    // runs.
                    foreach (var filter in typeof(SalesInvoiceReturnController).GetMethod(action).GetCustomAttributes(typeof(ERPWeb.DALTATOPermissionActionAttribute), true).Cast<ActionFilterAttribute>())
                        filter.OnActionExecuting(context);

                    // A refusing filter sets context.Result, and IsType fails if no filter set
                    // one.
                    Assert.Equal(false, Site.Json(Assert.IsType<JsonResult>(context.Result), "success"));
                }
            }
        }
    }
}
