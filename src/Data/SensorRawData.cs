/*
 * Keeps one raw-data entry per sensor and reduces them to numbers: ExtractData has a sensor
 * interface turn each entry into a double keyed by sensor ID.
 */
using System;
using System.Collections.Generic;
using telmeren.SensorMat.Hardware.Sensors;

namespace telmeren.SensorMat.Data
{
    public class SensorDataCollection : Dictionary<Sensor, SensorRawData>
    {
        public SensorDataCollection(SensorList sensors)
        {
            foreach (Sensor s in sensors)
            {
                // Every sensor starts with an empty entry; a sensor listed twice makes Add throw.
                this.Add(s, new SensorRawData());
            }
        }
        public SensorValues ExtractData(ISensor sensorInterface)
        {
            SensorValues dataCollection = new SensorValues();
            foreach (Sensor sensor in this.Keys)
            {
                // Two sensors sharing an ID make Add throw, since SensorValues is keyed by that
                // string.
                dataCollection.Add(sensor.ID, sensorInterface.getValue(this[sensor]));
            }
            return dataCollection;
        }
    }


    public class SensorErrors
    {
        private Dictionary<Sensor, CircularBuffer<DateTime>> DetectiveErrors_Sensors = new Dictionary<Sensor, CircularBuffer<DateTime>>();

        public SensorErrors()
        {
        }
    }
    public class SensorValues : Dictionary<string, double>
    {
        public SensorValues()
        {
            
        }
    }

    /// <summary>
    /// One sensor's reading, value by name.
    /// </summary>
    public class SensorRawData : Dictionary<string, object>
    {
    }

    public class CircularBuffer<T>
    {
    }
}
