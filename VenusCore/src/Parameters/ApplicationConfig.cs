/*
 * A single lazily created instance reads Application.config from the entry assembly's folder to
 * get a language code and a work directory. If the directory is blank, or setting it up throws, it
 * falls back to an "AS-70" folder under the user's application data. Whichever directory is chosen
 * ends up with an "applog" subfolder created if missing. With no config file, it applies defaults
 * and writes a new file. The language code then selects ja-JP or en-US. Everything is loaded once,
 * on first access to Instance.
 */
using System;
using System.Xml.Linq;
using System.Xml.XPath;
using System.IO;
using System.Reflection;
using System.Globalization;

namespace VenusCore.Gears.Parameters
{
    public class ApplicationConfig
    {
        internal const string APPCONFIG_FILENAME = "Application.config";
        internal const string APPDATA_FOLDER = "AS-70";
        internal const string APPLOG_FOLDER = "applog";
        private const string CULTURE_NAME_JP = "ja-JP";
        private const string CULTURE_NAME_EN = "en-US";

        private string appConfigPath;
        private static ApplicationConfig instance;
        private ApplicationConfig()
        {
            Assembly assm = Assembly.GetEntryAssembly();
            var dirname = Path.GetDirectoryName(assm.Location);
            appConfigPath = Path.Combine(dirname, APPCONFIG_FILENAME);
            // All file and folder work happens here, on first access to Instance, so an unreadable
            // file or a missing element (XPathSelectElement returns null, and .Value then throws)
            // surfaces from that first access.
            Load();
        }

        private void Load()
        {
            if (File.Exists(appConfigPath))
            {

                var doc = XDocument.Load(appConfigPath);
                language = doc.XPathSelectElement("//ApplicationConfig/Language").Value;
                workDirectory = doc.XPathSelectElement("//ApplicationConfig/WorkDirectory").Value;

                // Only the directory handling is guarded: any exception falls back to the
                // application-data folder, and the fallback itself is not guarded.
                try
                {
                    if (String.IsNullOrEmpty(workDirectory.Trim()))
                    {
                        var folderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                        workDirectory = Path.Combine(folderPath, APPDATA_FOLDER);
                        if (!Directory.Exists(Path.Combine(workDirectory, APPLOG_FOLDER)))
                        {
                            Directory.CreateDirectory(Path.Combine(workDirectory, APPLOG_FOLDER));
                        }
                    }
                    else if (!Directory.Exists(Path.Combine(workDirectory, APPLOG_FOLDER)))
                    {
                        Directory.CreateDirectory(Path.Combine(workDirectory, APPLOG_FOLDER));
                    }
                }
                catch
                {
                    var folderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                    workDirectory = Path.Combine(folderPath, APPDATA_FOLDER);
                    if (!Directory.Exists(Path.Combine(workDirectory, APPLOG_FOLDER)))
                    {
                        Directory.CreateDirectory(Path.Combine(workDirectory, APPLOG_FOLDER));
                    }
                }
            }
            else
            {
                // Defaults are Japanese and the application-data folder, and Save writes them so
                // the next load takes the file branch.
                language = "J";
                var folderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                workDirectory = Path.Combine(folderPath, APPDATA_FOLDER);
                if (!Directory.Exists(Path.Combine(workDirectory, APPLOG_FOLDER)))
                {
                    Directory.CreateDirectory(Path.Combine(workDirectory, APPLOG_FOLDER));
                }

                Save();
            }

            // Only "j" in either case selects Japanese; any other code, including "E" or an empty
            // string, selects en-US.
            var isJapanese = language.Equals("j", StringComparison.OrdinalIgnoreCase);
            cultureInfo = new CultureInfo(isJapanese ? CULTURE_NAME_JP : CULTURE_NAME_EN);

        }

        private void Save()
        {
            var doc = new XDocument(
                new XElement("ApplicationConfig",
                        new XElement("Language", language),
                        new XElement("WorkDirectory", workDirectory)
                )
                );
            // FileMode.Create replaces any existing file at that path.
            using (var file = new FileStream(appConfigPath, FileMode.Create))
            {
                doc.Save(file);
            }
        }
        public static ApplicationConfig Instance { get { if (instance == null) instance = new ApplicationConfig(); return instance; } }
        private string workDirectory;
        private string language;
        /// <summary>
        /// The setters change memory only, because Save runs just when no config file existed at
        /// load.
        /// </summary>
        public string WorkDirectory { get { return workDirectory; } set { workDirectory = value; } }
        public string Language { get { return language; } set { language = value; } }


        private CultureInfo cultureInfo;
        /// <summary>
        /// A clone is returned on every call, so callers can change their copy without altering the
        /// stored culture.
        /// </summary>
        public CultureInfo CultureInfo { get { CultureInfo ret = cultureInfo.Clone() as CultureInfo; return ret; } }

    }
}
