namespace Helper.AlvoLin
{
    /// <summary>
    /// Common Class.
    /// </summary>
    public class Common
    {
        /// <summary>
        /// AlwaysUseLastDownloadLocation .
        /// </summary>
        public AlwaysUseLastDownloadLocation AlwaysUseLastDownloadLocation { get; set; }
        /// <summary>
        /// AssociatedOffice .
        /// </summary>
        public AssociatedOffice AssociatedOffice { get; set; }
        /// <summary>
        /// AssociatedPDF .
        /// </summary>
        public AssociatedPDF AssociatedPDF { get; set; }
        /// <summary>
        /// AutoShowDownloadDialog .
        /// </summary>
        public AutoShowDownloadDialog AutoShowDownloadDialog { get; set; }
        /// <summary>
        /// BossKeyAction .
        /// </summary>
        public BossKeyAction BossKeyAction { get; set; }
        /// <summary>
        /// CheckIfDefaultBrowser .
        /// </summary>
        public CheckIfDefaultBrowser CheckIfDefaultBrowser { get; set; }
        /// <summary>
        /// ContinueUnfinishedTaskOnStartup .
        /// </summary>
        public ContinueUnfinishedTaskOnStartup ContinueUnfinishedTaskOnStartup { get; set; }
        /// <summary>
        /// CustomURL .
        /// </summary>
        public CustomURL CustomURL { get; set; }
        /// <summary>
        /// DefaultDownloadTool .
        /// </summary>
        public DefaultDownloadTool DefaultDownloadTool { get; set; }
        /// <summary>
        /// DisableAllShortcuts .
        /// </summary>
        public DisableAllShortcuts DisableAllShortcuts { get; set; }
        /// <summary>
        /// DownloadDefaultDirectory .
        /// </summary>
        public DownloadDefaultDirectory DownloadDefaultDirectory { get; set; }
        /// <summary>
        /// EnableBossKey .
        /// </summary>
        public EnableBossKey EnableBossKey { get; set; }
        /// <summary>
        /// EnableDownloadDoneInforbar .
        /// </summary>
        public EnableDownloadDoneInforbar EnableDownloadDoneInforbar { get; set; }
        /// <summary>
        /// EnableDownloadSound .
        /// </summary>
        public EnableDownloadSound EnableDownloadSound { get; set; }
        /// <summary>
        /// EnableGlobalZoom .
        /// </summary>
        public EnableGlobalZoom EnableGlobalZoom { get; set; }
        /// <summary>
        /// EnableHotword .
        /// </summary>
        public EnableHotword EnableHotword { get; set; }
        /// <summary>
        /// EnableInputTip .
        /// </summary>
        public EnableInputTip EnableInputTip { get; set; }
        /// <summary>
        /// EnableSearchDirectArrival .
        /// </summary>
        public EnableSearchDirectArrival EnableSearchDirectArrival { get; set; }
        /// <summary>
        /// OpenOnStartup .
        /// </summary>
        public OpenOnStartup OpenOnStartup { get; set; }
        /// <summary>
        /// QuickSavePicDialogDirectory .
        /// </summary>
        public QuickSavePicDialogDirectory QuickSavePicDialogDirectory { get; set; }
        /// <summary>
        /// ReadingModelWhitelist .
        /// </summary>
        public ReadingModelWhitelist ReadingModelWhitelist { get; set; }
        /// <summary>
        /// SlienceDownloadEnabled .
        /// </summary>
        public SlienceDownloadEnabled SlienceDownloadEnabled { get; set; }
        /// <summary>
        /// UseOnHomepage .
        /// </summary>
        public UseOnHomepage UseOnHomepage { get; set; }
    }
}
