namespace Models.Common
{
    /// <summary>
    /// A two-part result sent back as JSON (a success flag and an object).
    /// </summary>
    public class GenericObjectResultModel<T1, T2> : ResultModel<T1, T2>
    {
        public GenericObjectResultModel() { }

        public GenericObjectResultModel(T1 result, T2 data) : base(result, data) { }
    }
}
