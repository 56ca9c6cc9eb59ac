namespace Helper.AlvoLin
{
    /// <summary>
    /// WhenSuperDragDrop Class.
    /// </summary>
    public class WhenSuperDragDrop
    {
        /// <summary>
        /// disabled .
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// value .
        /// </summary>
        public int value { get; set; }
    }
}
