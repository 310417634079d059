namespace DALTATO.Integration.Dto
{
    /// <summary>
    /// A successful answer carrying one value, for actions that reply in the back ends' shape.
    /// </summary>
    public class BaseResponse<T>
    {
        public BaseResponse(T response)
        {
            Response = response;
            IsSucceded = true;
        }

        public bool IsSucceded { get; set; }
        public T Response { get; set; }
    }
}
