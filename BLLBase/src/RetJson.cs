namespace BLL.Base
{
    /// <summary>
    /// The pair an action returns as JSON (same shape as <see cref="G{T1, T2}"/>).
    /// </summary>
    public class RetJson<T1, T2> : G<T1, T2>
    {
        public RetJson(T1 IsSucceeded, T2 Msg) : base(IsSucceeded, Msg)
        {
        }
    }

    /// <summary>
    /// Success flag and message returned as JSON.
    /// </summary>
    public class RetJson : RetJson<bool, string>
    {
        public RetJson(bool IsSucceeded, string Msg) : base(IsSucceeded, Msg)
        {
        }
    }
}
