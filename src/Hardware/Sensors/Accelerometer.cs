using System.IO;
using telmeren.SensorMat.Data;
using telmeren.SensorMat.Hardware.Units;

namespace telmeren.SensorMat.Hardware.Sensors
{
	/// <summary>
	/// Three-axis accelerometer; a measure reply holds x, y and z as signed 16-bit counts, 16384
	/// counts to 1 g. For small tilts an axis' value in g is the slope along that axis.
	/// A sensor without a reading gives NaN.
	/// </summary>
	public class Accelerometer : Sensor, ISensorAccX, ISensorAccY, ISensorAccZ
	{
		public const double CountsPerG = 16384;

		public Accelerometer(Unit unit, string ID) : base(unit, ID) { }

		public override uint getNumberOfReturnBytes(Commands command)
			=> command == Commands.Measure ? 6u : base.getNumberOfReturnBytes(command);

		public override SensorRawData Parse(byte[] reply)
		{
			var r = new BinaryReader(new MemoryStream(reply));
			return new SensorRawData { ["accx"] = r.ReadInt16(), ["accy"] = r.ReadInt16(), ["accz"] = r.ReadInt16() };
		}

		private static double Axis(SensorRawData d, string key)
			=> d != null && d.TryGetValue(key, out object counts) ? (short)counts / CountsPerG : double.NaN;

		double ISensorAccX.getValue(SensorRawData d) => Axis(d, "accx");
		double ISensorAccY.getValue(SensorRawData d) => Axis(d, "accy");
		double ISensorAccZ.getValue(SensorRawData d) => Axis(d, "accz");

		/// <summary>
		/// The magnitude of the acceleration in g.
		/// </summary>
		double ISensor.getValue(SensorRawData d)
		{
			double x = Axis(d, "accx"), y = Axis(d, "accy"), z = Axis(d, "accz");
			return System.Math.Sqrt(x * x + y * y + z * z);
		}
	}
}
