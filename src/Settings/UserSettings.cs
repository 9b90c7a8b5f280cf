namespace telmeren.SensorMat.Settings
{
    public class UserSettings
    {
        /// <summary>
        /// Path of the file the settings belong to.
        /// </summary>
        internal string _filename;
    }
}
