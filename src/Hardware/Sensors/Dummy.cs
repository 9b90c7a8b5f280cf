/*
 * A Sensor subclass that adds nothing beyond the base constructor.
 */
using telmeren.SensorMat.Data;
using telmeren.SensorMat.Hardware.Units;

namespace telmeren.SensorMat.Hardware.Sensors
{
	public class Dummy : Sensor
	{
		public Dummy(Unit unit, string ID) : base(unit, ID) { }
	}
}
