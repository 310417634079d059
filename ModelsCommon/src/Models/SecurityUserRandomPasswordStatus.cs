/*
 * Random password states: ResetRandom (1) and UpdatedRandom (2).
 */
namespace Models.Common.Models
{
    public enum SecurityUserRandomPasswordStatus
    {
        ResetRandom = 1,
        UpdatedRandom = 2
    }
}
