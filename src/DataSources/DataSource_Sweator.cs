/*
 * Data source for a Sweator that copies raw sensor data unchanged into processed frames. When it
 * is built without a Sweator, Initialize finds the device among DAQs by DaqID.
 */
using telmeren.SensorMat.DAQ;
using telmeren.SensorMat.Data;
using telmeren.SensorMat.DaqSetup;
using telmeren.SensorMat.Hardware;
using System;
using System.Linq;
namespace telmeren.SensorMat.DataSources
{
    public class DataSource_Sweator : DataSource
    {
        public class DataFrame : DataFrameProcessed
        {
            public DataFrame(DateTime time, int frameIndex)
                : base(time, frameIndex)
            {
            }
        }

        public DataSource_Sweator()
            : base()
        {
        }

        public DataSource_Sweator(Sweator sweator) : base(new SweatorSetup(sweator))
        {

        }

        /// <summary>
        /// Only works once Setup holds a SweatorSetup.
        /// </summary>
        public Sweator Sweator => ((SweatorSetup)Setup).Sweator;

        protected override void setQuantity()
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            if(Setup == null)
            {
                var s = DAQs.FirstOrDefault(sf => sf.ID == DaqID);

                // An unmatched DaqID stops initialization with an exception naming that ID.
                if (s == null)
                    throw new Exception("Sweator not found: " + DaqID);

                Setup = new SweatorSetup((Sweator)s);
            }
        }

        public override DataFrameProcessed ExtractData(DataFrameRawData dataFrameRawData)
        {
            // The frame keeps the raw time and frame index, so processed and raw frames match one
            // to one.
            var frame = new DataFrame(dataFrameRawData.Time, dataFrameRawData.FrameIndex);

            frame.SetSensorData(dataFrameRawData.SensorData);

            return frame;
        }
    }
}
