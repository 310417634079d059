/*
 * Request mail kinds; OpenRequest is 1.
 */
namespace Models.Common.Models
{
    public enum RequestMailType
    {
        OpenRequest = 1
    }
}
