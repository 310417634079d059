namespace ERPWeb
{
    /// <summary>
    /// The pair an action returns as JSON: whether it succeeded and the message to show.
    /// </summary>
    public class g<T1, T2>
    {
        public g(T1 IsSucceeded, T2 Msg)
        {
            this.IsSucceeded = IsSucceeded;
            this.Msg = Msg;
        }

        public T1 IsSucceeded { get; set; }

        public T2 Msg { get; set; }
    }
}
