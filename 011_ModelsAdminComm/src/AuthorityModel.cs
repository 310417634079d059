namespace Models.AdminComm
{
    public class AuthorityModel
    {
        public int? AuthorityCode { get; set; }
        public byte LocationCode { get; set; }
    }
}
