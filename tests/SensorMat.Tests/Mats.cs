using System;
using telmeren.SensorMat.Data;
using telmeren.SensorMat.Hardware.SensorMats;
using telmeren.SensorMat.Hardware.Sensors;
using telmeren.SensorMat.Hardware.Units;

// WinForms and GDI+ under Mono are not safe for tests running side by side: one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace telmeren.SensorMat.Tests
{
    /// <summary>
    /// Small mats and their readings for the tests.
    /// </summary>
    static class Mats
    {
        /// <summary>
        /// A climate mat of SHT31 sensors "r{row}c{col}", with a Dummy "dummy" in its last cell.
        /// </summary>
        public static SensorMatrix Climate(int rows, int cols, double pitch)
        {
            var grid = new SensorGrid(rows, cols);
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    grid[r, c] = new SHT31(new Unit("u" + r), "r" + r + "c" + c);
            grid[rows - 1, cols - 1] = new Dummy(new Unit("u"), "dummy");
            return new SensorMatrix("climate", grid, pitch);
        }

        public static SensorDataCollection Humidity(SensorMatrix mat, Func<int, int, double> rh)
        {
            var data = new SensorDataCollection(mat.Sensors);
            for (int r = 0; r < mat.SensorGrid.Rows; r++)
                for (int c = 0; c < mat.SensorGrid.Cols; c++)
                    if (mat.SensorGrid[r, c] is SHT sht)
                        data[sht] = new SensorRawData { ["temp"] = ((ISensorTemp)sht).ToRawValue(21), ["humd"] = ((ISensorRH)sht).ToRawValue(rh(r, c)) };
            return data;
        }

        public static IdoShape Shape(int rows, int cols, double pitch)
        {
            var grid = new SensorGrid(rows, cols);
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    grid[r, c] = new Accelerometer(new Unit("u" + r), "a" + r + "_" + c);
            return new IdoShape("shape", grid, pitch);
        }

        /// <summary>
        /// Counts of the slopes of a surface, given at each sensor's position in mm.
        /// </summary>
        public static SensorDataCollection Tilts(IdoShape mat, Func<double, double, (double x, double y)> slope)
        {
            var data = new SensorDataCollection(mat.Sensors);
            for (int r = 0; r < mat.SensorGrid.Rows; r++)
                for (int c = 0; c < mat.SensorGrid.Cols; c++)
                {
                    var s = slope(c * mat.Pitch, r * mat.Pitch);
                    data[mat.SensorGrid[r, c]] = new SensorRawData
                    {
                        ["accx"] = (short)System.Math.Round(s.x * Accelerometer.CountsPerG),
                        ["accy"] = (short)System.Math.Round(s.y * Accelerometer.CountsPerG),
                        ["accz"] = (short)Accelerometer.CountsPerG
                    };
                }
            return data;
        }
    }
}
