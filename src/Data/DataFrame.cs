using System;

namespace telmeren.SensorMat.Data
{
    /// <summary>
    /// A frame of data measured at one time.
    /// </summary>
    public abstract class DataFrame
    {
        public DateTime Time { get; private set; }
        public int FrameIndex { get; private set; }

        protected DataFrame(DateTime time, int frameIndex)
        {
            Time = time;
            FrameIndex = frameIndex;
        }
    }

    /// <summary>
    /// A frame of the raw data of every sensor of a controller.
    /// </summary>
    public class DataFrameRawData : DataFrame
    {
        public SensorDataCollection SensorData { get; private set; }

        public DataFrameRawData(DateTime time, int frameIndex, SensorDataCollection sensorData) : base(time, frameIndex)
        {
            SensorData = sensorData;
        }
    }

    public class DataAddedEventArgs : EventArgs
    {
        public DataFrameRawData DataFrameRawData { get; set; }
    }
}
