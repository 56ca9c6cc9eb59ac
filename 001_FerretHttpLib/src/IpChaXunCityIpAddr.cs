using System.Collections.Generic;

namespace Ferret.HttpLib
{
    /// <summary>
    /// The ip lookup's answer: data lists the place names of the address.
    /// </summary>
    public class IpChaXunCityIpAddr
    {
        public List<string> data { get; set; }
    }
}
