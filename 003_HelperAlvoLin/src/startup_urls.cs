using System.Collections.Generic;

namespace Helper.AlvoLin
{
    /// <summary>
    /// Startup_urls Class.
    /// </summary>
    public class Startup_urls
    {
        /// <summary>
        /// disabled .
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// value .
        /// </summary>
        public List<string> value { get; set; }
    }
}
