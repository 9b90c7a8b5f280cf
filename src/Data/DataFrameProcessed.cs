namespace telmeren.SensorMat.Data
{
    /// <summary>
    /// Abstract frame that carries the per-sensor raw data; the collection stays null until
    /// SetSensorData is called.
    /// </summary>
    public abstract class DataFrameProcessed : DataFrame
    {
        private SensorDataCollection sensorDataCollection;

        /// <summary>
        /// Instantiates a new DataFrame object with the specified time and frame index
        /// </summary>
        /// <param name="frameIndex">The index of this data frame</param>
        public DataFrameProcessed(System.DateTime time, int frameIndex) : base(time, frameIndex)
        {
        }

        /// <summary>
        /// The sensor data collection
        /// </summary>
        public SensorDataCollection SensorDataCollection
        {
            get { return this.sensorDataCollection; }
        }

        /// <summary>
        /// A dictionary of sensor raw data collection.
        /// </summary>
        internal void SetSensorData(SensorDataCollection c)
        {
            // Stores the reference as given, so later changes to the collection are seen through
            // this frame.
            this.sensorDataCollection = c;
        }
    }
}
