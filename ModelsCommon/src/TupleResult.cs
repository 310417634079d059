/*
 * A chain of generic result holders. Each class adds one more Item, and its constructor passes the
 * earlier items to its base, so a TupleResult<T1, T2, T3> is also a TupleResult<T1, T2> and a
 * TupleResult<T1>. The parameterless constructors leave every item at its default, so an instance
 * can be made empty and filled through the setters.
 */
namespace Models.Common
{
    /// <summary>
    /// A result sent back as JSON: Item1 is usually the success flag, Item2 the message.
    /// </summary>
    public class TupleResult<T1>
    {
        public TupleResult() { }

        public TupleResult(T1 item1)
        {
            Item1 = item1;
        }

        public T1 Item1 { get; set; }
    }

    public class TupleResult<T1, T2> : TupleResult<T1>
    {
        public TupleResult() { }

        public TupleResult(T1 item1, T2 item2) : base(item1)
        {
            Item2 = item2;
        }

        public T2 Item2 { get; set; }
    }

    public class TupleResult<T1, T2, T3> : TupleResult<T1, T2>
    {
        public TupleResult() { }

        public TupleResult(T1 item1, T2 item2, T3 item3) : base(item1, item2)
        {
            Item3 = item3;
        }

        public T3 Item3 { get; set; }
    }

    public class TupleResult<T1, T2, T3, T4> : TupleResult<T1, T2, T3>
    {
        public TupleResult() { }

        /// <summary>
        /// For example, new TupleResult&lt;bool, string, int, int&gt;(true, "ok", 1, 2) runs the
        /// base constructors first, so Item1 is set first, then Item2 and Item3, and Item4 is set
        /// last in this body.
        /// </summary>
        public TupleResult(T1 item1, T2 item2, T3 item3, T4 item4) : base(item1, item2, item3)
        {
            Item4 = item4;
        }

        public T4 Item4 { get; set; }
    }
}
