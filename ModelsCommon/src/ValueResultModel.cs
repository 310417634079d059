namespace Models.Common
{
    /// <summary>
    /// A one-value result sent back as JSON.
    /// </summary>
    public class ValueResultModel<T>
    {
        public ValueResultModel() { }

        public ValueResultModel(T value)
        {
            Value = value;
        }

        public T Value { get; set; }
    }
}
