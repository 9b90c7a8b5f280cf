using System.Collections.Generic;
using telmeren.SensorMat.Data;
using telmeren.SensorMat.Hardware.Units;

namespace telmeren.SensorMat.Hardware.Sensors
{
	public abstract class Sensor
	{
		public Unit Unit { get; private set; }
		public string ID { get; private set; }

		protected Sensor(Unit unit, string ID)
		{
			Unit = unit;
			this.ID = ID;
		}

		/// <summary>
		/// Length in bytes of the sensor's reply to the command; a sensor without readings replies
		/// with none.
		/// </summary>
		public virtual uint getNumberOfReturnBytes(Commands command) => 0;

		/// <summary>
		/// Reads a reply of getNumberOfReturnBytes(Commands.Measure) bytes into named values.
		/// </summary>
		public virtual SensorRawData Parse(byte[] reply) => new SensorRawData();
	}

	public class SensorList : List<Sensor> { }

	public class SensorGrid : Grid<Sensor>
	{
		public SensorGrid(int rows, int cols) : base(rows, cols) { }
	}
}
