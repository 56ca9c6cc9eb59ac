namespace Helper.AlvoLin
{
    /// <summary>
    /// QBShowRebarLoginButton Class.
    /// </summary>
    public class QBShowRebarLoginButton
    {
        /// <summary>
        /// disabled .
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// value .
        /// </summary>
        public bool value { get; set; }
    }
}
