/*
 * Turns one raw frame from a sensor matrix into relative-humidity values. Constructors chain down
 * to the three-argument one, defaulting to FINE interpolation and a FREE surface, and set the
 * humidity color scale. ExtractData fills the rh array cell by cell, stores each reading under its
 * sensor ID, then interpolates the same array into the frame's surface values.
 */
namespace telmeren.SensorMat.DataSources
{
    /// <summary>
    /// <see cref="DataSource2D"/> for displaying Relative Humidity measured by a <see cref="Hardware.SensorMats.SensorMatrix"/>.
    /// </summary>
    public class HumiditySource : SensorMatrixDataSource
    {
        #region CONSTRUCTORS
        /// <summary>
        /// Parameterless constructor for de-serialization purpose only.
        /// </summary>
        public HumiditySource()
        { }

        public HumiditySource(Hardware.SensorMats.SensorMatrix sensorMatrix)
            : this(sensorMatrix, Surface.Interpolation.FINE)
        { }

        public HumiditySource(Hardware.SensorMats.SensorMatrix sensorMatrix, Surface.Interpolation interpolation)
            : this(sensorMatrix, Surface.SurfaceType.FREE, interpolation)
        { }

        public HumiditySource(Hardware.SensorMats.SensorMatrix sensorMatrix, Surface.SurfaceType type, Surface.Interpolation interpolation)
            : base(sensorMatrix, type, interpolation)
        {
            ColorScale = Drawing.ColorScale.Humidity;
        }
        #endregion

        protected override void setQuantity()
        {
            Quantity = new Quantities.RH();
        }

        public override Data.DataFrameProcessed ExtractData(Data.DataFrameRawData dataFrameRawData)
        {
            var frame = new DataFrame(dataFrameRawData.Time, dataFrameRawData.FrameIndex);

            for (int r = 0; r < SensorGrid.Rows; r++)
            {
                for (int c = 0; c < SensorGrid.Cols; c++)
                {
                    Hardware.Sensors.Sensor sensor = SensorGrid[r, c];
                    // Exact type comparison: only sensors whose runtime type is Dummy get the
                    // fixed 55 reading, so a subclass of Dummy falls through to the cast below.
                    if (sensor.GetType() == typeof(Hardware.Sensors.Dummy))
                        rh[r, c] = 55d;
                    else
                    {
                        // Any non-Dummy sensor must implement ISensorRH or this cast throws
                        // InvalidCastException; its raw data is looked up by the sensor object
                        // itself.
                        rh[r, c] = ((Hardware.Sensors.ISensorRH)sensor).getValue(dataFrameRawData.SensorData[sensor]);
                    }

                }
            }

            frame.SensorValues = new Data.SensorValues();
            for (int r = 0; r < SensorGrid.Rows; r++)
            {
                for (int c = 0; c < SensorGrid.Cols; c++)
                {
                    frame.SensorValues.Add(SensorGrid[r, c].ID, rh[r, c]);
                }
            }
            // Runs after the first loop, so interpolation sees every cell filled.
            frame.Values = Interp.getValues(rh);
            return frame;
        }
    }
}
