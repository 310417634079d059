// Part of the EASendMail stand-in: the recipients of a mail (addresses as text).
using System.Collections.ObjectModel;

namespace EASendMail
{
    public class AddressCollection : Collection<string>
    {
    }
}
