namespace telmeren.SensorMat.Data
{
    /// <summary>
    /// Abstract frame that carries the per-sensor raw data; the collection stays null until
    /// SetSensorData is called.
    /// </summary>
    public abstract class DataFrameProcessed : DataFrame
    {
        private SensorDataCollection __SensorDataCollection;

        /// <summary>
        /// Instantiates a new DataFrame object with the specified time and frame index
        /// </summary>
        /// <param name="frameIndex">The index of this data frame</param>
        public DataFrameProcessed(System.DateTime time, int frameIndex) : base(time, frameIndex)
        {
        }

        /// <summary>
        ///  the __SensorDataCollection
        /// </summary>
        public SensorDataCollection SensorDataCollection
        {
            get { return this.__SensorDataCollection; }
        }

        /// <summary>
        /// A dictionary of sensor raw data collection.
        /// </summary>
        internal void SetSensorData(SensorDataCollection c)
        {
            // Stores the reference as given, so later changes to the collection are seen through
            // this frame.
            this.__SensorDataCollection = c;
        }
    }
}
