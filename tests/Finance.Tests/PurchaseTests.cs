/*
 * Tests purchase order and quotation rules through controllers hosted by Site. Most tests pass a
 * RecordingApi's Service as the purchasing or workflow service. Its Calls list records each call's
 * name followed by its arguments, so the list shows what reached the back end, and an empty list
 * shows a refusal made before any call. The first test instead uses ApiServicePUR over an
 * IntegrationManager and reads the stored order back.
 */
using TestSupport;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using DALTATO.Integration;
using ERPWeb.Areas.PUR.Controllers;
using ERPWeb.Areas.PUR.IServices;
using ERPWeb.Areas.PUR.Services;
using ERPWeb.Areas.WorkFlow;
using Models.ERP.PUR;
using Models.ERP.Resources.PUR;
using Xunit;

namespace Finance.Tests
{
    /// <summary>
    /// Purchase orders and quotations (PurchaseOrderController, PurchaseQuotationController, ApiServicePUR,
    /// IntegrationManager): an order needs priced lines and its consolidated purchase request, which it marks as
    /// ordered (and releases when the order moves to another one); a quotation is not changed once its request is
    /// ordered; an invoice may be raised without an order.
    /// </summary>
    public class PurchaseTests
    {
        /// <summary>
        /// Builds a one-line order for supplier 2: item 7, unit 1, quantity 3 at the given price
        /// (10 by default). request is the consolidated purchase request code, and null means none.
        /// </summary>
        private static PurchasesOrderModel Order(int? request, decimal price = 10) => new PurchasesOrderModel
        {
            SupplierCode = 2,
            ConslidatedPurchasesRequestCode = request,
            PurchasesOrderDetails = new List<PurchasesOrderDetailModel> { new PurchasesOrderDetailModel { ItemCardCode = 7, ItemUnitCode = 1, Quantity = 3, UnitPrice = price } }
        };

        [Fact]
        public async Task An_order_is_added_at_the_back_end()
        {
            using (var site = new Site())
            {
                var saved = await site.Ask(() => site.Controller(new PurchaseOrderController(new ApiServicePUR(new IntegrationManager()), null, null)).Save(Order(4)));
                // The order is read back with code 1, and its request code must be the 4 it was
                // saved with.
                var stored = (await site.Ask(() => new ApiServicePUR(new IntegrationManager()).GetPurchasesOrder((object)1))).Response;

                Assert.Equal(true, Site.Json(saved, "success"));
                Assert.Equal(4, stored.ConslidatedPurchasesRequestCode);
            }
        }

        [Fact]
        public void A_purchases_invoice_is_valid_without_a_purchases_order()
        {
            var direct = new PurchasesInvoiceModel { SupplierCode = 2 };
            var results = new List<ValidationResult>();
            // Passing true validates every property. The check is only that no failure names
            // PurchasesOrderCode.
            Validator.TryValidateObject(direct, new ValidationContext(direct), results, true);

            Assert.DoesNotContain(results, r => r.MemberNames.Contains("PurchasesOrderCode"));
        }

        [Fact]
        public async Task An_order_with_an_unpriced_line_or_without_its_request_is_refused()
        {
            using (var site = new Site())
            {
                var pur = new RecordingApi<IApiServicePUR>();
                // A zero unit price and a missing request code are each refused with their own
                // message.
                var unpriced = await site.Controller(new PurchaseOrderController(pur.Service, null, null)).Save(Order(4, price: 0));
                var withoutRequest = await site.Controller(new PurchaseOrderController(pur.Service, null, null)).Save(Order(null));

                Assert.Equal(PurchaseRes.MsgUnitPriceMustBeGraterThanZero, Site.Json(unpriced, "message"));
                Assert.Equal(PurchaseRes.MsgConslidatedPurchasesRequestCodeRequired, Site.Json(withoutRequest, "message"));
                // Neither refused order made any call to the purchasing service.
                Assert.Empty(pur.Calls);
            }
        }

        [Fact]
        public async Task A_new_order_marks_its_request_and_a_moved_order_releases_the_old_one()
        {
            using (var site = new Site())
            {
                var pur = new RecordingApi<IApiServicePUR>();
                var moved = Order(5);
                // Code 9 makes the second save an edit. constConslidatedPurchasesRequestCode 4 is
                // the request the order had, and 5 is its new one.
                moved.PurchasesOrderCode = 9;
                moved.constConslidatedPurchasesRequestCode = 4;

                await site.Controller(new PurchaseOrderController(pur.Service, null, null)).Save(Order(4));
                await site.Controller(new PurchaseOrderController(pur.Service, null, null)).Save(moved);

                var marks = pur.Calls.Where(c => (string)c[0] == "UpdateHasPurchasesOrder").Select(c => (c[1], c[2])).ToList();
                // Expected marks in order: request 4 set true by the new order, then 4 set false
                // and 5 set true when order 9 moves from 4 to 5.
                Assert.Equal(new[] { ((object)4, (object)true), (4, false), (5, true) }, marks);
            }
        }

        [Fact]
        public async Task A_quotation_is_not_changed_once_its_request_has_an_order()
        {
            using (var site = new Site())
            {
                var pur = new RecordingApi<IApiServicePUR>();
                var workFlow = new RecordingApi<IApiWorkFlowService>();
                // The workflow API answers that request 4 already has an order.
                workFlow.Responses["GetHasPurchasesOrderForConslidatedPurchasesRequest"] = true;
                var quotation = new PurchasesQuotationModel { PurchasesQuotationCode = 3, ConslidatedPurchasesRequestCode = 4, PurchasesQuotationDetails = new List<PurchasesQuotationDetailModel>() };

                var result = await site.Controller(new PurchaseQuotationController(pur.Service, workFlow.Service, null)).Save(quotation);

                // The refusal is a Tuple of false and the cannot-be-modified message, and no
                // purchasing call is made.
                Assert.Equal(Tuple.Create(false, PurchaseRes.MsgQuotationCannotModified), ((JsonResult)result).Data);
                Assert.Empty(pur.Calls);
            }
        }
    }
}
