namespace Models.Common
{
    /// <summary>
    /// The result an action sends back as JSON: whether it succeeded and its message (or value).
    /// </summary>
    public class OperationOutput<T1, T2> : ResultModel<T1, T2>
    {
        public OperationOutput() { }

        public OperationOutput(T1 result) : base(result, default(T2)) { }

        public OperationOutput(T1 result, T2 data) : base(result, data) { }
    }
}
