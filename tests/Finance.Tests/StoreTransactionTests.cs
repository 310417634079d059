/*
 * Exercises the store transaction controller's receiving-note save, its line list, and its balance
 * and screen lookups through the Site test host. Notes builds a controller over the real
 * ApiInventoryService unless a RecordingApi fake is passed. Note wraps the given lines in a type-1
 * note for store 3 with serial 12. Lines added with AddStoreTransactionDetails stay on the
 * controller between calls, so the duplicate, removal and balance tests depend on the order of
 * their add and remove calls.
 */
using TestSupport;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using DALTATO.Integration;
using ERPWeb.Areas.GenerlLedger.IServices;
using ERPWeb.Areas.Inventory.Controllers;
using ERPWeb.Areas.Inventory.IServices;
using ERPWeb.Areas.Inventory.Services;
using ERPWeb.Areas.PUR.IServices;
using ERPWeb.Areas.SAL.IServices;
using Models.ERP.GL;
using Models.ERP.INV;
using Models.ERP.Resources.INV;
using Xunit;

namespace Finance.Tests
{
    /// <summary>
    /// Store transactions (StoreTransactionController, ApiInventoryService, IntegrationManager): a receiving note's
    /// lines take its store and need a quantity and no negative remainder; an item is entered once a note unless
    /// its transaction type allows it; an item's balance leaves out what the open note already takes.
    /// </summary>
    public class StoreTransactionTests
    {
        /// <summary>
        /// The three other controller dependencies are null; only the screen test builds its own
        /// controller with a ledger service.
        /// </summary>
        private static StoreTransactionController Notes(Site site, IApiInventoryService inventory = null) =>
            site.Controller(new StoreTransactionController(inventory ?? new ApiInventoryService(new IntegrationManager()), null, null, null));

        /// <summary>
        /// The lines carry no store code of their own, and the save test expects them to get
        /// TransactionStoreCode.
        /// </summary>
        private static StoreTransactionMasterModel Note(params StoreTransactionDetailModel[] lines) =>
            new StoreTransactionMasterModel { TransactionTypeCode = 1, TransactionStoreCode = 3, StoreTransactionMasterSerial = 12, StoreTransactionDetails = lines.ToList() };

        [Fact]
        public async Task A_receiving_note_is_added_with_its_lines_in_its_store_and_answers_with_its_serial()
        {
            using (var site = new Site())
            {
                // The line sets no StoreCode, yet the stored line must carry the note's store 3.
                var saved = await site.Ask(() => Notes(site).SaveReceivingNote(Note(new StoreTransactionDetailModel { ItemCode = 7, UnitCode = 1, Quantity = 5 })));
                var stored = Assert.Single((await site.Ask(() => new ApiInventoryService(new IntegrationManager()).GetStoreTransaction())).Response);

                // The success message is formatted with the note's serial, 12.
                Assert.Equal(string.Format(StoreTransactionRes.SaveSuccessWithSerial, 12), Site.Json(saved, "message"));
                Assert.Equal(3, Assert.Single(stored.StoreTransactionDetails).StoreCode);
            }
        }

        [Fact]
        public async Task A_note_with_a_negative_remainder_or_without_any_quantity_is_refused()
        {
            using (var site = new Site())
            {
                // A RemainingQuantity of -1 is refused even with a positive quantity.
                var negative = await site.Ask(() => Notes(site).SaveReceivingNote(Note(new StoreTransactionDetailModel { ItemCode = 7, Quantity = 5, RemainingQuantity = -1 })));
                // A note whose only line has quantity 0 is refused as having no quantity.
                var empty = await site.Ask(() => Notes(site).SaveReceivingNote(Note(new StoreTransactionDetailModel { ItemCode = 7, Quantity = 0 })));

                Assert.Equal(StoreTransactionRes.MsgRemainingQuantityValidate, Site.Json(negative, "message"));
                Assert.Equal(StoreTransactionRes.MsgEnterOneItemQuantityRequired, Site.Json(empty, "message"));
                // Neither refused note reached the back end.
                Assert.Empty((await site.Ask(() => new ApiInventoryService(new IntegrationManager()).GetStoreTransaction())).Response);
            }
        }

        [Fact]
        public void An_item_with_the_same_expiry_is_entered_once_in_a_note()
        {
            using (var site = new Site())
            {
                var note = Notes(site);
                // The very same line object, expiry date included, is added twice.
                var line = new StoreTransactionDetailModel { ItemCode = 7, UnitCode = 1, Quantity = 5, StrExpireDate = "2027-01-31", StoreTransactionDetail = new StoreTransactionDetailModel() };

                var first = note.AddStoreTransactionDetails(line);
                var again = note.AddStoreTransactionDetails(line);

                Assert.Equal(true, Site.Json(first, "success"));
                // The repeat is refused with the store-transaction repeat message.
                Assert.Equal(StoreTransactionRes.NotAllowToRepeatItemCardValidation, Site.Json(again, "message"));
            }
        }

        [Fact]
        public void A_line_is_added_after_another_line_of_the_note_is_removed()
        {
            using (var site = new Site())
            {
                var note = Notes(site);
                note.AddStoreTransactionDetails(new StoreTransactionDetailModel { ItemCode = 7, UnitCode = 1, Quantity = 5, StoreTransactionDetail = new StoreTransactionDetailModel() });
                note.AddStoreTransactionDetails(new StoreTransactionDetailModel { ItemCode = 8, UnitCode = 1, Quantity = 5, StoreTransactionDetail = new StoreTransactionDetailModel() });
                // Called with the first line's ItemCode and UnitCode values; the add that follows
                // must still succeed on the shortened list.
                note.RemoveStoreTransactionDetail(7, 1);

                var added = note.AddStoreTransactionDetails(new StoreTransactionDetailModel { ItemCode = 9, UnitCode = 1, Quantity = 5, StoreTransactionDetail = new StoreTransactionDetailModel() });

                Assert.Equal(true, Site.Json(added, "success"));
            }
        }

        [Fact]
        public async Task The_notes_screen_offers_the_accounts_and_cost_centers_of_the_ledger()
        {
            using (var site = new Site())
            {
                var inventory = new RecordingApi<IApiInventoryService>();
                // The inventory fake answers GetStore with one store, and the ledger fake answers
                // with the two lists below.
                inventory.Responses["GetStore"] = new List<StoreModel> { new StoreModel { StoreCode = 3 } };
                var ledger = new RecordingApi<IApiGenerlLedgerService>();
                var accounts = new List<AccountsChartModel> { new AccountsChartModel { AccountsChartCode = 11 } };
                var costCenters = new List<CostCenterChartModel> { new CostCenterChartModel { CostCenterChartCode = 21 } };
                ledger.Responses["GetAccountsChartNotMain"] = accounts;
                ledger.Responses["GetCostCenterChartsNotMain"] = costCenters;

                // The ledger fake is the controller's fourth dependency; the second and third are
                // null.
                var screen = (ViewResult)await site.Ask(() => site.Controller(new StoreTransactionController(inventory.Service, null, null, ledger.Service)).Index());

                // Assert.Same requires the very list objects the ledger returned, not copies.
                Assert.Same(accounts, screen.ViewBag.AccountsChartList);
                Assert.Same(costCenters, screen.ViewBag.CostCenterChartList);
            }
        }

        [Fact]
        public async Task An_items_balance_leaves_out_what_the_note_takes_in_any_of_its_units()
        {
            using (var site = new Site())
            {
                var inventory = new RecordingApi<IApiInventoryService>();
                // The fake back end reports a balance of 100.
                inventory.Responses["GetTransactionItemBalance"] = 100d;
                // Unit 1 has factor 1 and unit 2 has factor 12, so one of unit 2 counts as 12 of
                // unit 1.
                inventory.Responses["GetItemCard"] = new ItemCardModel { ItemCardUnit = new List<ItemCardUnitModel> { new ItemCardUnitModel { ItemUnitCode = 1, Factor = 1 }, new ItemCardUnitModel { ItemUnitCode = 2, Factor = 12 } } };
                var note = Notes(site, inventory.Service);
                // Two of unit 2, that is 24 of unit 1, with no expiry date.
                note.AddStoreTransactionDetails(new StoreTransactionDetailModel { ItemCode = 7, UnitCode = 2, Quantity = 2, StoreTransactionDetail = new StoreTransactionDetailModel() });
                // The same item in unit 1 with an expiry date; the expected balances below do not
                // subtract these 5.
                note.AddStoreTransactionDetails(new StoreTransactionDetailModel { ItemCode = 7, UnitCode = 1, Quantity = 5, StrExpireDate = "2027-01-31", StoreTransactionDetail = new StoreTransactionDetailModel() });
                // A different item, which the expected balances for item 7 leave out.
                note.AddStoreTransactionDetails(new StoreTransactionDetailModel { ItemCode = 8, UnitCode = 1, Quantity = 40, StoreTransactionDetail = new StoreTransactionDetailModel() });

                // Balances for store 3, item 7, asked for first in unit 1 and then in unit 2.
                var inPieces = await site.Ask(() => note.GetItemBalance(3, 7, 1, new DateTime(2026, 3, 1), null));
                var inBoxes = await site.Ask(() => note.GetItemBalance(3, 7, 2, new DateTime(2026, 3, 1), null));

                // In unit 1: 100 − 2 × 12 = 76.
                Assert.Equal(100d - 2 * 12, ((JsonResult)inPieces).Data);
                // In unit 2: 100 − 2 = 98, so the note's quantity is counted in the unit asked
                // for.
                Assert.Equal(100d - 2, ((JsonResult)inBoxes).Data);
            }
        }
    }
}
