// Stand-in for the mats, which are devices: it builds the frames their controllers send, from
// simulated readings that change over time. A climate mat's SHT sensors read a temperature and a
// humidity wave that move across the mat; a shape mat's accelerometers read the tilts over a dent
// whose depth swells and shrinks.
using System;
using System.IO;
using telmeren.SensorMat.DAQ;
using telmeren.SensorMat.Hardware.Sensors;

namespace telmeren.SensorMat.Stubs
{
    public class SimulatedMats
    {
        private readonly DAQMaster master;

        public SimulatedMats(DAQMaster master)
        {
            this.master = master;
        }

        private static double Seconds(DateTime time) => time.TimeOfDay.TotalSeconds;

        public double Temperature(double x, double y, DateTime time)
            => 24 + 4 * System.Math.Sin(2 * System.Math.PI * (x / 200 + Seconds(time) / 30));

        /// <summary>
        /// Relative humidity in %, between 20 and 80.
        /// </summary>
        public double Humidity(double x, double y, DateTime time)
            => 50 + 30 * System.Math.Sin(2 * System.Math.PI * (x / 150 - Seconds(time) / 10)) * System.Math.Cos(2 * System.Math.PI * y / 250);

        /// <summary>
        /// The slopes of a Gaussian dent, 1 to 7 mm deep, centred on a mat of the given size in mm.
        /// </summary>
        public (double x, double y) Tilt(double x, double y, double width, double height, DateTime time)
        {
            const double sigma = 25;
            double depth = 4 + 3 * System.Math.Sin(2 * System.Math.PI * Seconds(time) / 8);
            double dx = x - width / 2, dy = y - height / 2;
            double dent = depth * System.Math.Exp(-(dx * dx + dy * dy) / (2 * sigma * sigma));
            return (dent * dx / (sigma * sigma), dent * dy / (sigma * sigma));
        }

        /// <summary>
        /// A frame as the mat's controller sends it: its index in the master, the time, then per
        /// sensor a present flag and its measure reply.
        /// </summary>
        public byte[] Frame(Hardware.SensorMats.SensorMat mat, DateTime time)
        {
            var bytes = new MemoryStream();
            var w = new BinaryWriter(bytes);
            w.Write((byte)master.DAQs.IndexOf(mat));
            w.Write(time.ToBinary());
            SensorGrid grid = mat.SensorGrid;
            double width = (grid.Cols - 1) * mat.Pitch, height = (grid.Rows - 1) * mat.Pitch;
            for (int r = 0; r < grid.Rows; r++)
                for (int c = 0; c < grid.Cols; c++)
                {
                    double x = c * mat.Pitch, y = r * mat.Pitch;
                    w.Write(true);
                    switch (grid[r, c])
                    {
                        case SHT sht:
                            w.Write((ushort)((ISensorTemp)sht).ToRawValue(Temperature(x, y, time)));
                            w.Write((ushort)((ISensorRH)sht).ToRawValue(Humidity(x, y, time)));
                            break;
                        case Accelerometer _:
                            var tilt = Tilt(x, y, width, height, time);
                            w.Write((short)System.Math.Round(tilt.x * Accelerometer.CountsPerG));
                            w.Write((short)System.Math.Round(tilt.y * Accelerometer.CountsPerG));
                            w.Write((short)Accelerometer.CountsPerG);
                            break;
                    }
                }
            return bytes.ToArray();
        }
    }
}
