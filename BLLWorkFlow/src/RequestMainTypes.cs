using Models.WorkFlow.Enums;

namespace BLL.WorkFlow
{
    /// <summary>
    /// The MainType of a request, as Models.WorkFlow.Enums.MasterRequestMainType: the request itself, or the one that cancels another.
    /// </summary>
    public enum RequestMainTypes : byte
    {
        Normal = MasterRequestMainType.Add,
        Canceling = MasterRequestMainType.Return
    }
}
