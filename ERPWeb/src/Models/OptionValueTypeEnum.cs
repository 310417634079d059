/*
 * Tags option value formats; numbering from 1 leaves zero unnamed.
 */
namespace ERPWeb.WebModels
{
    public enum OptionValueTypeEnum
    {
        Text = 1,
        JSON,
        Number,
        Bool,
    }
}
