/*
 * Groups the lookup lists for nature, category, group, type and unit that item card template data
 * is built from.
 */
using System.Collections.Generic;

namespace Models.ERP.INV
{
    public class ItemCardGetExcelTemplateDataModel
    {
        public List<NatureItemModel> NatureItems { get; set; }
        public List<ItemCategoryModel> ItemCategories { get; set; }
        public List<ItemGroupModel> ItemGroups { get; set; }
        public List<ItemTypeModel> ItemTypes { get; set; }
        public List<ItemUnitModel> ItemUnits { get; set; }
    }
}
