/*
 * Login outcomes: Failed (1) and Success (2).
 */
namespace Models.Common.Models
{
    public enum SecurityLoginStatus
    {
        Failed = 1,
        Success = 2
    }
}
