/*
 * Defines a two-member enumeration that tells supplier rows apart from customer rows.
 */
namespace Models.Base
{
    public enum SupplierRowType
    {
        /// <summary>
        /// Numbering starts at one, so the default value zero matches no member.
        /// </summary>
        Suppliers = 1,
        Customers = 2
    }
}
