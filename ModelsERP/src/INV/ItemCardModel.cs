/*
 * Describes one inventory item card: its serial, names and descriptions in two languages, its
 * classification codes, stock limits, optional ledger accounts and its child lists of units, unit
 * barcodes and alternatives. Codes and loaded navigation objects sit side by side, so a code such
 * as ItemGroupCode can be set while ItemGroup stays null. Data annotations carry the validation
 * rules and localized labels, with messages and captions read from the inventory resource classes.
 */
using Models.Base;
using Models.ERP.GL;
using Models.ERP.Resources.INV;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Models.ERP.INV
{
    public class ItemCardModel
    {
        /// <summary>
        /// The three child lists are created empty so units, barcodes and alternatives can be added
        /// straight away, and a new card starts active.
        /// </summary>
        public ItemCardModel()
        {
            ItemCardUnit = new List<ItemCardUnitModel>();
            ItemCardUnitBarCode = new List<ItemCardUnitBarCodeModel>();
            ItemCardAlternative = new List<ItemCardAlternativeModel>();
            IsActive = true;
        }
        public int? ItemCardCode { get; set; }

        /// <summary>
        /// Allows only letters, digits and hyphens, so "AB-12" passes and "AB_12" fails; the
        /// pattern uses *, so an empty serial matches as well.
        /// </summary>
        [RegularExpression(@"^[A-Za-z0-9-]*$", ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = nameof(InventoryCommonRes.MsgSpecialCharactersNotAllowed))]
        public string ItemCardSerial { get; set; }

        /// <summary>
        /// Each name and description field is required and capped at 250 characters, and its
        /// Display attribute supplies the localized label used for it and in its messages.
        /// </summary>
        [Display(ResourceType = typeof(InventoryCommonRes), Name = nameof(InventoryCommonRes.NameLabel))]
        [Required(ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = nameof(InventoryCommonRes.NameRequired))]
        [MaxLength(250, ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = nameof(InventoryCommonRes.NameExceededMaxLength))]
        public string Name { get; set; }

        [Display(ResourceType = typeof(InventoryCommonRes), Name = nameof(InventoryCommonRes.Arabic_NameLabel))]
        [Required(ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = nameof(InventoryCommonRes.Arabic_NameRequired))]
        [MaxLength(250, ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = nameof(InventoryCommonRes.Arabic_NameExceededMaxLength))]
        public string Arabic_Name { get; set; }

        [Display(ResourceType = typeof(ItemCardRes), Name = nameof(ItemCardRes.DescriptionEnLabel))]
        [Required(ErrorMessageResourceType = typeof(ItemCardRes), ErrorMessageResourceName = nameof(ItemCardRes.DescriptionEnRequired))]
        [MaxLength(250, ErrorMessageResourceType = typeof(ItemCardRes), ErrorMessageResourceName = nameof(ItemCardRes.DescriptionEnExceededMaxLength))]
        public string DescriptionEn { get; set; }

        [Display(ResourceType = typeof(ItemCardRes), Name = nameof(ItemCardRes.DescriptionArLabel))]
        [Required(ErrorMessageResourceType = typeof(ItemCardRes), ErrorMessageResourceName = nameof(ItemCardRes.DescriptionArRequired))]
        [MaxLength(250, ErrorMessageResourceType = typeof(ItemCardRes), ErrorMessageResourceName = nameof(ItemCardRes.DescriptionArExceededMaxLength))]
        public string DescriptionAr { get; set; }

        /// <summary>
        /// These four codes place the item in its nature, category, group and type; the matching
        /// model objects below are filled only when that data is loaded.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(ItemCardRes), ErrorMessageResourceName = "MsgSelectNatureItem")]
        public int NatureItemCode { get; set; }

        [Required(ErrorMessageResourceType = typeof(ItemCardRes), ErrorMessageResourceName = "MsgSelectItemCategory")]
        public int ItemCategoryCode { get; set; }

        [Display(ResourceType = typeof(ItemCardRes), Name = nameof(ItemCardRes.ItemGroupLabel))]
        [Required(ErrorMessageResourceType = typeof(ItemCardRes), ErrorMessageResourceName = nameof(ItemCardRes.ItemGroupRequired))]
        public int ItemGroupCode { get; set; }

        [Display(ResourceType = typeof(ItemCardRes), Name = nameof(ItemCardRes.ItemTypeLabel))]
        [Required(ErrorMessageResourceType = typeof(ItemCardRes), ErrorMessageResourceName = nameof(ItemCardRes.ItemTypeRequired))]
        public int ItemTypeCode { get; set; }

        public string ItemImage { get; set; }
        public bool IsActive { get; set; }

        /// <summary>
        /// Navigation objects matching the four classification codes above; the code fields, not
        /// these, carry the Required rules.
        /// </summary>
        public NatureItemModel NatureItem { get; set; }
        public ItemCategoryModel ItemCategory { get; set; }
        public ItemGroupModel ItemGroup { get; set; }
        public ItemTypeModel ItemType { get; set; }
        public bool HaveExpireDate { get; set; }
        public bool ShowInRequest { get; set; }
        public int SortNo { get; set; }
        /// <summary>
        /// Stock and timing limits; each is nullable, so null stands apart from an explicit zero.
        /// </summary>
        public double? ExpireAlarm { get; set; }
        public double? MinimumUnit { get; set; }
        public double? MaximumUnit { get; set; }
        public double? DemandLimit { get; set; }
        public double? SlackPeriod { get; set; }

        /// <summary>
        /// The four ledger account codes are nullable and carry no Required rule, so an item can be
        /// saved without any of them.
        /// </summary>
        [Display(ResourceType = typeof(ItemCardRes), Name = nameof(ItemCardRes.PurchasesAccountsChartLabel))]
        public int? PurchasesAccountsChartCode { get; set; }

        [Display(ResourceType = typeof(ItemCardRes), Name = nameof(ItemCardRes.PurchasesReturnAccountsChartLabel))]
        public int? PurchasesReturnAccountsChartCode { get; set; }

        [Display(ResourceType = typeof(ItemCardRes), Name = nameof(ItemCardRes.SalesAccountsChartLabel))]
        public int? SalesAccountsChartCode { get; set; }

        [Display(ResourceType = typeof(ItemCardRes), Name = nameof(ItemCardRes.SalesReturnAccountsChartLabel))]
        public int? SalesReturnAccountsChartCode { get; set; }

        /// <summary>
        /// Account models matching the four codes above; they may be null even when the code is
        /// set.
        /// </summary>
        public AccountsChartModel PurchasesAccountsChart { get; set; }
        public AccountsChartModel PurchasesReturnAccountsChart { get; set; }
        public AccountsChartModel SalesAccountsChart { get; set; }
        public AccountsChartModel SalesReturnAccountsChart { get; set; }
        public bool Overdraft { get; set; }

        /// <summary>
        /// Nullable with no Range rule, so a value may be absent even when Overdraft is true.
        /// </summary>
        [Display(ResourceType = typeof(ItemCardRes), Name = nameof(ItemCardRes.OverdraftQuantityLabel))]
        public double? OverdraftQuantity { get; set; }

        /// <summary>
        /// Unit rows, barcodes per unit and substitute items, each linked back by ItemCardCode.
        /// </summary>
        public List<ItemCardUnitModel> ItemCardUnit { get; set; }
        public List<ItemCardUnitBarCodeModel> ItemCardUnitBarCode { get; set; }
        public List<ItemCardAlternativeModel> ItemCardAlternative { get; set; }

        /// <summary>
        /// A flat default unit code and unit name that sit outside the ItemCardUnit list, so they
        /// can be filled without loading the unit rows.
        /// </summary>
        public int DefaultItemUnitCode { get; set; }
        public string ItemUnitName { get; set; }
    }
}
