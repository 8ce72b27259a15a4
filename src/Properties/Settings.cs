namespace GatewaySvc.Properties
{
    /// <summary>
    /// Настройки пользователя; сохраняются при закрытии главного окна.
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }
    }
}
