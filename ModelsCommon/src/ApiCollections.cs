/*
 * An enum with no members, so its only value without a cast is the default 0.
 */
namespace Models.Common
{
    public enum ApiCollections
    {

    }
}
