namespace Models.Common
{
    /// <summary>
    /// A result sent back as JSON, as TupleResult: Item1 the success flag, Item2 the message.
    /// </summary>
    public class Result<T1, T2> : TupleResult<T1, T2>
    {
        public Result(T1 item1, T2 item2) : base(item1, item2)
        {
        }
    }
}
