/*
 * Abstract base for 3D data sources, adding one shared static NLog logger.
 */
using telmeren.SensorMat.DAQ;
using telmeren.SensorMat.Hardware;
using NLog;

namespace telmeren.SensorMat.DataSources
{
    public abstract class DataSource3D : DataSource
    {
        public DataSource3D()
            : base()
        {
        }

        public static Logger nLogger = LogManager.GetCurrentClassLogger();
    }
}
