/*
 * Holds a byte array per sensor or per unit, with every key from the given list starting mapped to
 * null.
 */
using System.Collections.Generic;
using telmeren.SensorMat.Hardware.Sensors;
using telmeren.SensorMat.Hardware.Units;

namespace telmeren.SensorMat.DAQ;

public class RawData_Sensors : Dictionary<Sensor, byte[]> {
	public RawData_Sensors(SensorList sensors) {
		// Add throws if the list repeats a sensor.
		foreach (Sensor s in sensors)
			Add(s, null!);
	}
}


public class RawData_Units : Dictionary<Unit, byte[]> {
	public RawData_Units(UnitList Units) {
		foreach (Unit u in Units)
			Add(u, null!);
	}
}
