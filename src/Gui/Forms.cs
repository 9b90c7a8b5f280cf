/*
 * Declares small enums used by the GUI: two resolution values, the ASCII and MATLAB file types,
 * and normal or maximized window states.
 */
using telmeren.SensorMat.Gui;
using telmeren.SensorMat.Gui.DataViewers;
using telmeren.SensorMat.Hardware;
using System.Reflection.Emit;
using System.Windows.Forms;

namespace telmeren.SensorMat.Gui
{
    public enum resolution
    {
        res16x10 = 0,
        res16x9 = 1
    };

    public enum FileType {ASCII, MATLAB }

    
}

namespace telmeren.SensorMat.Gui.DataViewers
{
    public enum WindowStates
    {
        Normal, Maximized
    }
}
