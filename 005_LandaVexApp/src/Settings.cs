namespace LandaVex.App {
    
    
    // The shared instance both Settings.Designer halves are read through.
    internal sealed partial class Settings {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
    }
}
