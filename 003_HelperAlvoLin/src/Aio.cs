namespace Helper.AlvoLin
{
    /// <summary>
    /// Aio Class.
    /// </summary>
    public class Aio
    {
        /// <summary>
        /// Show .
        /// </summary>
        public Show Show { get; set; }
        /// <summary>
        /// ShowTip .
        /// </summary>
        public ShowTip ShowTip { get; set; }
        
    }
}
