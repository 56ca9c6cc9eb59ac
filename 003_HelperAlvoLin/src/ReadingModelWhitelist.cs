using System.Collections.Generic;

namespace Helper.AlvoLin
{
    /// <summary>
    /// ReadingModelWhitelist Class.
    /// </summary>
    public class ReadingModelWhitelist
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
