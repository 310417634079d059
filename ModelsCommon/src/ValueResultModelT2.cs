namespace Models.Common
{
    /// <summary>
    /// A two-part result sent back as JSON (a success flag and its message).
    /// </summary>
    public class ValueResultModel<T1, T2> : ResultModel<T1, T2>
    {
        public ValueResultModel() { }

        public ValueResultModel(T1 result, T2 data) : base(result, data) { }
    }
}
