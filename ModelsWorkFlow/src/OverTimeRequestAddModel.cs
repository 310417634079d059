namespace Models.WorkFlow
{
    /// <summary>
    /// The overtime request posted for several people at once, as the web screens name it.
    /// </summary>
    public class OverTimeRequestAddModel : OverTimeRequestAddingModel
    {
    }
}
