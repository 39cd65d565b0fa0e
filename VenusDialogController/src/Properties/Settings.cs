/*
 * Exposes seven read-only, application-scoped connection strings through one shared, synchronized
 * settings instance. Each property reads its value by name from the settings store, and the
 * default in its DefaultSettingValueAttribute applies when the configuration supplies no value.
 */
namespace VenusDialogController.Properties
{
  
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
  internal
  sealed
  partial
  class Settings : global::System.Configuration.ApplicationSettingsBase
  {
    
    /// <summary>
    /// Synchronized wraps the instance so access through the indexer is serialized across threads;
    /// the instance is created once, when the class is initialized.
    /// </summary>
    private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
    
    /// <summary>
    /// All callers share this single instance instead of creating their own.
    /// </summary>
    public static
    Settings Default
    {
      get
      {
        return defaultInstance;
      }
    }
    
    /// <summary>
    /// Application scope makes the value read-only at run time, and SpecialSetting marks it as a
    /// connection string, which places it in the connection-strings section of the configuration.
    /// In the default, |DataDirectory| is a placeholder that the data layer resolves to the
    /// application's data folder when a connection opens.
    /// </summary>
    [global::System.Configuration.ApplicationScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=|DataDirectory|\\Data\\ChartDataBase.m" +
        "db;Persist Security Info=True")]
    [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
    public
    global::System.String ChartDataBaseConnectionString
    {
      get
      {
        // The indexer key must match the property name exactly, and the stored object is cast to
        // string.
        return (global::System.String)(this[ "ChartDataBaseConnectionString" ]);
      }
    }
    
    /// <summary>
    /// Follows the same attribute pattern as the property above, with its own default database file
    /// under the Data folder of |DataDirectory|.
    /// </summary>
    [global::System.Configuration.ApplicationScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=|DataDirectory|\\Data\\FeatureBrowse" +
        "r.mdb;Persist Security Info=True")]
    [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
    public
    global::System.String FeatureBrowserConnectionString
    {
      get
      {
        return (global::System.String)(this[ "FeatureBrowserConnectionString" ]);
      }
    }
    
    /// <summary>
    /// Persist Security Info=True, here as in every default in this class, keeps security-sensitive
    /// values readable from the connection string after the connection is opened.
    /// </summary>
    [global::System.Configuration.ApplicationScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=|DataDirectory|\\Data\\Flights.mdb;Per" +
        "sist Security Info=True")]
    [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
    public
    global::System.String FlightsConnectionString
    {
      get
      {
        return (global::System.String)(this[ "FlightsConnectionString" ]);
      }
    }
    
    [global::System.Configuration.ApplicationScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=|DataDirectory|\\Data\\InterplanetaryT" +
        "ravels.mdb;Persist Security Info=True")]
    [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
    public
    global::System.String InterplanetaryTravelsConnectionString
    {
      get
      {
        return (global::System.String)(this[ "InterplanetaryTravelsConnectionString" ]);
      }
    }
    
    [global::System.Configuration.ApplicationScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=|DataDirectory|\\Data\\NWind.mdb;Pers" +
        "ist Security Info=True")]
    [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
    public
    global::System.String NWindConnectionString
    {
      get
      {
        return (global::System.String)(this[ "NWindConnectionString" ]);
      }
    }
    
    [global::System.Configuration.ApplicationScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=|DataDirectory|\\Data\\UltraGrid.mdb;P" +
        "ersist Security Info=True")]
    [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
    public
    global::System.String UltraGridConnectionString
    {
      get
      {
        return (global::System.String)(this[ "UltraGridConnectionString" ]);
      }
    }
    
    /// <summary>
    /// Like the other six properties, this one has only a getter, so callers can read the string
    /// but cannot set it through this class.
    /// </summary>
    [global::System.Configuration.ApplicationScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=|DataDirectory|\\Data\\WinScheduleData" +
        ".mdb;Persist Security Info=True")]
    [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
    public
    global::System.String WinScheduleDataConnectionString
    {
      get
      {
        return (global::System.String)(this[ "WinScheduleDataConnectionString" ]);
      }
    }
  }
}
