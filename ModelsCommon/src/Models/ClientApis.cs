/*
 * Client API kinds; Recruitment is 1.
 */
namespace Models.Common.Models
{
    public enum ClientApis
    {
        Recruitment = 1
    }
}
