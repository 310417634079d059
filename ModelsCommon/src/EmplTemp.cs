/*
 * Three employee template kinds for reject, reply and returned, numbered 1 to 3.
 */
namespace Models.Common
{
    public enum EmplTemp
    {
        EmplTempReject = 1,
        EmplTempReply = 2,
        EmplTemplReturned = 3
    }
}
