/*
 * Gives each of the six hardware commands a fixed numeric code, from 0x0 for Ping to 0x5 for
 * ChangeAddress.
 */
using telmeren.SensorMat.DataSources;
using telmeren.SensorMat.Gui;
using telmeren.SensorMat.Gui.DataViewers;

namespace telmeren.SensorMat.Hardware
{
    public enum Commands
    {
        Ping = 0x0,
        Measure = 0x1,
        Calibrate = 0x2,
        RemoveCalibration = 0x3,
        GetVersion = 0x4,
        ChangeAddress = 0x5,
    }
}
