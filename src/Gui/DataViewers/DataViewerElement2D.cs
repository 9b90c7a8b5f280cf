/*
 * Holds the most recent 2D frame's values for display. Each frame passed to ShowValues goes to the
 * base class first, is then cast to the 2D frame type, and its values are stored in CurrentValues
 * before Invalidate is called.
 */
using telmeren.SensorMat.Data;
using telmeren.SensorMat.DataSources;

namespace telmeren.SensorMat.Gui.DataViewers
{
    public class DataViewerElement2D : DataViewerElement
    {
        public double[,] CurrentValues;

        public DataViewerElement2D()
        {
        }
        public DataViewerElement2D(DataSource2D data) : base(data)
        {
        }

        public new DataSource2D DataSource => (DataSource2D)base.DataSource;

        public override void ShowValues(DataFrameProcessed dataFrame)
        {
            base.ShowValues(dataFrame);

            // The cast throws InvalidCastException for any frame that is not a
            // DataSource2D.DataFrame, and CurrentValues is left unchanged.
            var df = (DataSource2D.DataFrame)dataFrame;
            CurrentValues = df.Values;
            Invalidate();
        }
    }
}
