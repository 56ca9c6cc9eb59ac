namespace Helper.AlvoLin
{
    /// <summary>
    /// Layout Class.
    /// </summary>
    public class Layout
    {
        /// <summary>
        /// BookmarkBarStateSign .
        /// </summary>
        public BookmarkBarStateSign BookmarkBarStateSign { get; set; }
        /// <summary>
        /// EnableMaxTablayout .
        /// </summary>
        public EnableMaxTablayout EnableMaxTablayout { get; set; }
        /// <summary>
        /// MaxTablayout .
        /// </summary>
        public MaxTablayout MaxTablayout { get; set; }
        /// <summary>
        /// QBShowRebarLoginButton .
        /// </summary>
        public QBShowRebarLoginButton QBShowRebarLoginButton { get; set; }
        /// <summary>
        /// SearchBarShowSign .
        /// </summary>
        public SearchBarShowSign SearchBarShowSign { get; set; }
        /// <summary>
        /// ShareButtonShowSign .
        /// </summary>
        public ShareButtonShowSign ShareButtonShowSign { get; set; }
        /// <summary>
        /// ShowGamebarView .
        /// </summary>
        public ShowGamebarView ShowGamebarView { get; set; }
        /// <summary>
        /// ShowReadingModelButton .
        /// </summary>
        public ShowReadingModelButton ShowReadingModelButton { get; set; }
        /// <summary>
        /// ShowStorePicButton .
        /// </summary>
        public ShowStorePicButton ShowStorePicButton { get; set; }
        /// <summary>
        /// SkinButtonShowSign .
        /// </summary>
        public SkinButtonShowSign SkinButtonShowSign { get; set; }
        /// <summary>
        /// TabUp .
        /// </summary>
        public TabUp TabUp { get; set; }
        /// <summary>
        /// ToolBarHomeBtnShowSign .
        /// </summary>
        public ToolBarHomeBtnShowSign ToolBarHomeBtnShowSign { get; set; }
    }
}
