/*
 * Declares one factory that builds user settings from a given path.
 */
namespace telmeren.SensorMat.Settings
{
    public interface IAppBuilder
    {
        UserSettings CreateNewUserSettings(string userSettingsPath);
    }
}
