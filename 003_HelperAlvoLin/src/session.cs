namespace Helper.AlvoLin
{
    /// <summary>
    /// Session Class.
    /// </summary>
    public class Session
    {
        /// <summary>
        /// startup_urls .
        /// </summary>
        public Startup_urls startup_urls { get; set; }
    }
}
