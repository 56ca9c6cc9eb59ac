namespace Helper.AlvoLin
{
    /// <summary>
    /// Tabs Class.
    /// </summary>
    public class Tabs
    {
        /// <summary>
        /// ActivateAfterCloseTab .
        /// </summary>
        public ActivateAfterCloseTab ActivateAfterCloseTab { get; set; }
        /// <summary>
        /// AddressBarIntellisenseShowFrequentlyVisited .
        /// </summary>
        public AddressBarIntellisenseShowFrequentlyVisited AddressBarIntellisenseShowFrequentlyVisited { get; set; }
        /// <summary>
        /// AddressbarOpenShowPersonalCollections .
        /// </summary>
        public AddressbarOpenShowPersonalCollections AddressbarOpenShowPersonalCollections { get; set; }
        /// <summary>
        /// AddressbarOpenShowVisitedUrls .
        /// </summary>
        public AddressbarOpenShowVisitedUrls AddressbarOpenShowVisitedUrls { get; set; }
        /// <summary>
        /// AddressbarOpenShowfavoriteUrls .
        /// </summary>
        public AddressbarOpenShowfavoriteUrls AddressbarOpenShowfavoriteUrls { get; set; }
        /// <summary>
        /// CloseLastTabThenOpen .
        /// </summary>
        public CloseLastTabThenOpen CloseLastTabThenOpen { get; set; }
        /// <summary>
        /// DoubleClickCloseTab .
        /// </summary>
        public DoubleClickCloseTab DoubleClickCloseTab { get; set; }
        /// <summary>
        /// DragWordsToSearchDisabled .
        /// </summary>
        public DragWordsToSearchDisabled DragWordsToSearchDisabled { get; set; }
        /// <summary>
        /// LocationOfOpenedTab .
        /// </summary>
        public LocationOfOpenedTab LocationOfOpenedTab { get; set; }
        /// <summary>
        /// MouseHoverSwitchActive .
        /// </summary>
        public MouseHoverSwitchActive MouseHoverSwitchActive { get; set; }
        /// <summary>
        /// MouseHoverTime .
        /// </summary>
        public MouseHoverTime MouseHoverTime { get; set; }
        /// <summary>
        /// MouseWheelSwitchActive .
        /// </summary>
        public MouseWheelSwitchActive MouseWheelSwitchActive { get; set; }
        /// <summary>
        /// NewTabCustomURL .
        /// </summary>
        public NewTabCustomURL NewTabCustomURL { get; set; }
        /// <summary>
        /// NewTabCustomURLForEncrypt .
        /// </summary>
        public NewTabCustomURLForEncrypt NewTabCustomURLForEncrypt { get; set; }
        /// <summary>
        /// OpenAddressBarOrKeywordOnNewTab .
        /// </summary>
        public OpenAddressBarOrKeywordOnNewTab OpenAddressBarOrKeywordOnNewTab { get; set; }
        /// <summary>
        /// OpenLinkOnBackground .
        /// </summary>
        public OpenLinkOnBackground OpenLinkOnBackground { get; set; }
        /// <summary>
        /// RightClickCloseTab .
        /// </summary>
        public RightClickCloseTab RightClickCloseTab { get; set; }
        /// <summary>
        /// ShowCloseBtn .
        /// </summary>
        public ShowCloseBtn ShowCloseBtn { get; set; }
        /// <summary>
        /// ShowOnCreateNewTab .
        /// </summary>
        public ShowOnCreateNewTab ShowOnCreateNewTab { get; set; }
        /// <summary>
        /// ShowTipsOnCloseWindow .
        /// </summary>
        public ShowTipsOnCloseWindow ShowTipsOnCloseWindow { get; set; }
        /// <summary>
        /// WhenClickBookmark .
        /// </summary>
        public WhenClickBookmark WhenClickBookmark { get; set; }
        /// <summary>
        /// WhenSuperDragDrop .
        /// </summary>
        public WhenSuperDragDrop WhenSuperDragDrop { get; set; }
    }
}
