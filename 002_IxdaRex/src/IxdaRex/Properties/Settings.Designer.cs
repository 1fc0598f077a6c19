namespace IxdaRex.Properties {
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

    private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

    public static Settings Default {
      get {
        return defaultInstance;
      }
    }

    [global::System.Configuration.ApplicationScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("C001")]
    public string CID {
      get {
        return ((string)(this["CID"]));
      }
    }

    [global::System.Configuration.ApplicationScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:8780/auth.php")]
    public string QSM_AUTHCGI_URL {
      get {
        return ((string)(this["QSM_AUTHCGI_URL"]));
      }
    }

    [global::System.Configuration.ApplicationScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:8780/help/diagnostic.html")]
    public string URL_QUIXPATH_DIAG_HELP {
      get {
        return ((string)(this["URL_QUIXPATH_DIAG_HELP"]));
      }
    }

    [global::System.Configuration.ApplicationScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:8780/help/diagnostic_ja.html")]
    public string URL_QUIXPATH_DIAG_HELP_JA {
      get {
        return ((string)(this["URL_QUIXPATH_DIAG_HELP_JA"]));
      }
    }
  }
}
