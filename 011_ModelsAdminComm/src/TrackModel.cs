namespace Models.AdminComm
{
    public class TrackModel
    {
    }
}
