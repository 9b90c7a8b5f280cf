/*
 * On construction, subscribes to the data source's DataAdded event and passes each raw frame to
 * AddValues. AddValues does nothing here, and derived classes can override it.
 */
using telmeren.SensorMat.Data;
using telmeren.SensorMat.DataSources;

namespace telmeren.SensorMat.Gui.DataViewers
{
    public class DataViewerElementWithHistory : DataViewerElement
    {
        /// <summary>
        /// No source is given here, so nothing is subscribed and AddValues is never called.
        /// </summary>
        internal DataViewerElementWithHistory()
        {
        }
        public DataViewerElementWithHistory(DataSource data) : base(data)
        {
            data.DataAdded += NewValues;
        }

        private void NewValues(object sender, DataAddedEventArgs e)
        {
            AddValues(e.DataFrameRawData);
        }

        protected virtual void AddValues(DataFrameRawData dataFrame)
        {
        }
    }
}
