namespace telmeren.SensorMat.Data
{
    /// <summary>
    /// Positions in mm of the columns (X) and rows (Y) of a 2D map.
    /// </summary>
    public class DataGrid
    {
        public double[] X { get; private set; }
        public double[] Y { get; private set; }

        public DataGrid(double[] x, double[] y)
        {
            X = x;
            Y = y;
        }
    }
}
