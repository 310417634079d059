namespace BLL.Common
{
    public static partial class CommonAutoMapperConfig
    {
    }
}
