using System.IO;
using telmeren.SensorMat.Data;
using telmeren.SensorMat.Hardware.Units;

namespace telmeren.SensorMat.Hardware.Sensors
{
	/// <summary>
	/// Humidity and temperature sensor; a measure reply holds the raw temperature and then the
	/// raw humidity, each as an unsigned 16-bit value.
	/// </summary>
	public abstract class SHT : Sensor
	{
		protected SHT(Unit unit, string ID) : base(unit, ID) { }

		public override uint getNumberOfReturnBytes(Commands command)
			=> command == Commands.Measure ? 4u : base.getNumberOfReturnBytes(command);

		public override SensorRawData Parse(byte[] reply)
		{
			var r = new BinaryReader(new MemoryStream(reply));
			return new SensorRawData { ["temp"] = r.ReadUInt16(), ["humd"] = r.ReadUInt16() };
		}
	}
}
