namespace ERPWeb.Model
{
    /// <summary>
    /// The pair an action returns as JSON: whether it succeeded (or its value) and the message or
    /// result to show, as <see cref="g{T1, T2}"/> sends it.
    /// </summary>
    public class JsonModel<T1, T2> : g<T1, T2>
    {
        public JsonModel(T1 IsSucceeded, T2 Msg) : base(IsSucceeded, Msg)
        {
        }
    }
}
