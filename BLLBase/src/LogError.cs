namespace BLL.Base
{
    /// <summary>
    /// The log category of an error entry, as the callers that cast it to LogInterface.LogCategory name it.
    /// </summary>
    public enum LogError
    {
        Error = (int)LogInterface.LogCategory.Error
    }
}
