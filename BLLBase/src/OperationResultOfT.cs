namespace BLL.Base
{
    /// <summary>
    /// The reply of an action that gives back a result, its message and its details, as JSON.
    /// </summary>
    public class OperationResult<T1, T2, T3>
    {
        public OperationResult(T1 item1, T2 item2, T3 item3)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
        }

        public T1 Item1 { get; set; }
        public T2 Item2 { get; set; }
        public T3 Item3 { get; set; }
    }
}
