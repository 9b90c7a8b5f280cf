using System;
using System.Collections.Generic;
using System.Xml.Linq;
using telmeren.Drawing;
using telmeren.SensorMat.DAQ;
using telmeren.SensorMat.Data;
using telmeren.SensorMat.DaqSetup;
using telmeren.SensorMat.DataSources.Quantities;

namespace telmeren.SensorMat.DataSources
{
    /// <summary>
    /// Turns the raw frames of a setup's controller into processed frames of one quantity.
    /// </summary>
    public abstract class DataSource
    {
        private ColorScale colorScale;

        /// <summary>
        /// The processed frames, by frame index.
        /// </summary>
        protected readonly Dictionary<int, DataFrameProcessed> Frames = new Dictionary<int, DataFrameProcessed>();

        /// <summary>
        /// For de-serialization: FromXml and Initialize set the source up.
        /// </summary>
        public DataSource()
        {
        }

        public DataSource(BaseDaqSetup setup)
        {
            Setup = setup;
            DaqID = setup.ID;
        }

        public BaseDaqSetup Setup { get; protected set; }
        public string DaqID { get; protected set; }

        /// <summary>
        /// The controllers a restored source finds its own in.
        /// </summary>
        public List<DAQ.DAQ> DAQs { get; protected set; }

        public Quantity Quantity { get; protected set; }

        /// <summary>
        /// The quantity's colour scale, unless the source sets its own.
        /// </summary>
        public ColorScale ColorScale
        {
            get => colorScale ?? Quantity?.ColorScale;
            set => colorScale = value;
        }

        protected abstract void setQuantity();

        public virtual void Initialize()
        {
            setQuantity();
        }

        public virtual void FromXml(XElement x, DAQMaster daq)
        {
            DaqID = (string)x.Attribute("DaqID");
            DAQs = daq.DAQs;
        }

        public abstract DataFrameProcessed ExtractData(DataFrameRawData dataFrameRawData);

        /// <summary>
        /// Occurs when AddData has processed a raw frame.
        /// </summary>
        public event EventHandler<DataAddedEventArgs> DataAdded;

        /// <summary>
        /// Processes a raw frame, keeps the result by its frame index and raises DataAdded.
        /// </summary>
        public DataFrameProcessed AddData(DataFrameRawData dataFrameRawData)
        {
            DataFrameProcessed frame = ExtractData(dataFrameRawData);
            Frames[dataFrameRawData.FrameIndex] = frame;
            DataAdded?.Invoke(this, new DataAddedEventArgs { DataFrameRawData = dataFrameRawData });
            return frame;
        }
    }
}
