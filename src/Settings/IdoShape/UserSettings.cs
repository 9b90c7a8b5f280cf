/*
 * Builds the IdoShape variant of user settings. AppBuilder binds a new settings object to a file
 * path. UserSettings only inherits its members and changes Json.NET's null handling.
 */
using telmeren.SensorMat.Gui;
using telmeren.SensorMat.Gui.DataViewers;
using telmeren.SensorMat.Hardware;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace telmeren.SensorMat.Settings.IdoShape
{
    public class AppBuilder : IAppBuilder
    {
        public AppBuilder()
        {
            
        }
        public Settings.UserSettings CreateNewUserSettings(string userSettingsPath)
        {
            // The path is copied unchanged into _filename once base construction has finished.
            return new UserSettings()
            {
                _filename = userSettingsPath
            };
        }
      
    }

    /// <summary>
    /// Null item values are ignored during Json.NET serialization.
    /// </summary>
    [Newtonsoft.Json.JsonObject(ItemNullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public class UserSettings : Settings.UserSettings
    {

        public UserSettings() : base()
        {
        }
    }
}
