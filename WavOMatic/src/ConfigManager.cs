/*
 * Reads and writes string settings in the appSettings section of a config file that sits next to
 * the running assembly. The constructor points the AppDomain at that file and opens it once;
 * GetValue and SetValue then share that single Configuration object. SetValue saves to disk on
 * every call.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Reflection;

namespace WavOMatic
{
    public class ConfigManager
    {
        private readonly Configuration _configuration;
        private string _configFullFileName;
        private string _exePath;

        public ConfigManager()
        {
            // The path comes from the assembly location, with every ".exe" replaced by ".config",
            // so "app.exe" becomes "app.config".
            _configFullFileName = Assembly.GetExecutingAssembly().Location.Replace(".exe", ".config");
            _exePath = System.IO.Path.GetDirectoryName(_configFullFileName);
            // APP_CONFIG_FILE is set before OpenExeConfiguration, so the file opened on the next
            // line is this one.
            AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", _configFullFileName);

            _configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        }

        public string GetValue(string name)
        {
            // A missing key yields an empty string, not null.
            string value = string.Empty;
            if (_configuration.AppSettings.Settings.AllKeys.Contains(name))
            {
                value = _configuration.AppSettings.Settings[name].Value;
            }
            return value;
        }

        public void SetValue(string name, string value)
        {
            if (!_configuration.AppSettings.Settings.AllKeys.Contains(name))
            {
                _configuration.AppSettings.Settings.Add(name, value);
            }
            else
            {
                _configuration.AppSettings.Settings[name].Value = value;
            }

            // Modified mode writes only changed settings; RefreshSection makes later
            // ConfigurationManager reads see the new value instead of the cached one.
            _configuration.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }
    }
}
