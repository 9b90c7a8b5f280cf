namespace telmeren.SensorMat.Hardware.Sensors 
{
    /// <summary>
    /// Base sensor interface
    /// </summary>
    public interface ISensor
    {
        /// <summary>
        /// Converts one raw sample into the sensor's physical value.
        /// </summary>
        double getValue(telmeren.SensorMat.Data.SensorRawData d);
    }

    /// <summary>
    /// Absolute humidity sensor
    /// </summary>
    public interface ISensorAH
    {
        double getValue(telmeren.SensorMat.Data.SensorRawData d);
    }

    /// <summary>
    /// Relative humidity sensor
    /// </summary>
    public interface ISensorRH
    {
        double getValue(telmeren.SensorMat.Data.SensorRawData d);
        /// <summary>
        /// Maps a physical value back to the raw form that getValue reads.
        /// </summary>
        object ToRawValue(double value);
    }

    /// <summary>
    /// Temperature sensor
    /// </summary>
    public interface ISensorTemp
    {
        double getValue(telmeren.SensorMat.Data.SensorRawData d);
        object ToRawValue(double value);
    }

    /// <summary>
    /// Weight sensor
    /// </summary>
    public interface ISensorWeigth
    {
        double getValue(telmeren.SensorMat.Data.SensorRawData d);
        /// <summary>
        /// Wraps a single raw reading in a SensorRawData that getValue can then read.
        /// </summary>
        telmeren.SensorMat.Data.SensorRawData addValue(ushort value);
    }

    /// <summary>
    /// acceleration in X-direction
    /// </summary>
    public interface ISensorAccX : ISensor
    {
        /// <summary>
        /// Hides ISensor.getValue with the same signature, so a class must implement both, or one
        /// method serves both.
        /// </summary>
        double getValue(telmeren.SensorMat.Data.SensorRawData d);
    }

    /// <summary>
    /// acceleration in Y-direction
    /// </summary>
    public interface ISensorAccY : ISensor
    {
        double getValue(telmeren.SensorMat.Data.SensorRawData d);
    }

    /// <summary>
    /// acceleration in Z-direction
    /// </summary>
    public interface ISensorAccZ : ISensor
    {
        double getValue(telmeren.SensorMat.Data.SensorRawData d);
    }

    /// <summary>
    /// On-state reader; getValue returns the state as a double.
    /// </summary>
    public interface ISensorOn
    {
        double getValue(telmeren.SensorMat.Data.SensorRawData d);
    }
}
