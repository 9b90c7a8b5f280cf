/*
 * Turns one frame of sensor data into a surface height map. Each non-dummy sensor in the grid
 * contributes X, Y and Z readings, which are interpolated onto a finer grid. The reconstructer
 * rebuilds a surface from the interpolated X and Y grids, and the result is converted to the
 * quantity's unit. The public arrays hold the last frame's intermediate values.
 */
using telmeren.SensorMat.Data;
using telmeren.SensorMat.DataSources.Quantities;
using telmeren.SensorMat.Hardware.SensorMats;
using telmeren.SensorMat.Hardware.Sensors;
using telmeren.SensorMat.Surface;
using System;
using System.Text;

namespace telmeren.SensorMat.DataSources
{
    public class IdentationHans : DataSource2DIdoShape
    {
        /// <summary>
        /// Built once in the constructor from Grid and SurfaceType and reused by every ExtractData
        /// call.
        /// </summary>
        private Surface.SurfaceReconstructer reconstructer;
        /// <summary>
        /// Raw per-sensor readings, sized to SensorGrid in the constructor and overwritten in place
        /// on each call.
        /// </summary>
        public double[,] gx;
        public double[,] gy;
        public double[,] gz;

        /// <summary>
        /// Interpolated grids, reassigned from Interp.getValues on each call and null until the
        /// first call.
        /// </summary>
        public double[,] sgx;
        public double[,] sgy;
        public double[,] sgz;

        private object extractLock = new object();

        public IdentationHans(IdoShape idoShape, SurfaceType surfaceType, Interpolation interpolation) : base (idoShape, surfaceType, interpolation)
        {
            gx = new double[SensorGrid.Rows, SensorGrid.Cols];
            gy = new double[SensorGrid.Rows, SensorGrid.Cols];
            gz = new double[SensorGrid.Rows, SensorGrid.Cols];
            reconstructer = new SurfaceReconstructer(Grid, SurfaceType);
        }

        protected override void setQuantity()
            => Quantity = new DataSources.Quantities.Indentation();

        public override double[,] ExtractData(SensorDataCollection data, bool interpolate = true)
        {
            // The lock keeps concurrent ExtractData calls from sharing the tilt fields and the
            // reconstructer at the same time.
            lock (extractLock)
            {
                for (int r = 0; r < SensorGrid.Rows; r++)
                    for(int c = 0; c < SensorGrid.Cols; c++)
                    {
                        Sensor sensor = SensorGrid[r, c];
                        // This is an exact type match, so a subclass of Dummy would fall through
                        // to the casts below.
                        if (sensor.GetType() == typeof(Dummy))
                        {
                            gx[r, c] = 0;
                            gy[r, c] = 0;
                            gz[r, c] = 0;
                            continue;
                        }
                        // A non-Dummy sensor lacking any of these interfaces throws
                        // InvalidCastException here; NaN readings become 0 so they never reach the
                        // interpolation.
                        var axv = ((ISensorAccX)sensor).getValue(data[sensor]);
                        var ayv = ((ISensorAccY)sensor).getValue(data[sensor]);
                        var azv = ((ISensorAccZ)sensor).getValue(data[sensor]);
                        gx[r, c] = double.IsNaN(axv)? 0 : axv;
                        gy[r, c] = double.IsNaN(ayv)? 0 : ayv;
                        gz[r, c] = double.IsNaN(azv)? 0 : azv;
                    }

                sgx = Interp.getValues(gx);
                sgy = Interp.getValues(gy);
                sgz = Interp.getValues(gz);

                // The surface size comes from the reconstructer, which is why the loop below uses
                // GetLength rather than SensorGrid.
                double[,] surface = reconstructer.getSurface(sgx, sgy);

                // Convert to the selected unit
                for(int r = 0; r < surface.GetLength(0); r++)
                    for(int c = 0; c < surface.GetLength(1); c++)
                    {
                        // Conversion happens in place in the array that is returned.
                        surface[r, c] = Quantity.Unit.Convert(surface[r, c]);
                    }

                return surface;
            }
        }
    }
}
