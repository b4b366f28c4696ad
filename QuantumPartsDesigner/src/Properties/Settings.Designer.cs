namespace QuantumPartsDesigner.Properties
{
  /// <summary>The program's settings (Settings.settings); user-scoped ones are saved per user.</summary>
  internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
  {
    private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

    public static Settings Default
    {
      get { return defaultInstance; }
    }

    [global::System.Configuration.ApplicationScopedSettingAttribute()]
    [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
    [global::System.Configuration.DefaultSettingValueAttribute(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=|DataDirectory|\Quantum.mdb")]
    public string QuantumPartsDesignerConnectionString
    {
      get { return ((string)(this["QuantumPartsDesignerConnectionString"])); }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    public string FTPAddress
    {
      get { return ((string)(this["FTPAddress"])); }
      set { this["FTPAddress"] = value; }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    public string FTPFolder
    {
      get { return ((string)(this["FTPFolder"])); }
      set { this["FTPFolder"] = value; }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    public string FTPComponentsFolder
    {
      get { return ((string)(this["FTPComponentsFolder"])); }
      set { this["FTPComponentsFolder"] = value; }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    public string FTPUser
    {
      get { return ((string)(this["FTPUser"])); }
      set { this["FTPUser"] = value; }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    public string FTPPass
    {
      get { return ((string)(this["FTPPass"])); }
      set { this["FTPPass"] = value; }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool AdminMode
    {
      get { return ((bool)(this["AdminMode"])); }
      set { this["AdminMode"] = value; }
    }
  }
}
