namespace DocCreate.Properties
{
    /// <summary>
    /// アプリケーション設定（Visual Studio の Settings クラス。設定値は SetDoc/MySetting が持つ）
    /// </summary>
    internal sealed partial class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }
    }
}
