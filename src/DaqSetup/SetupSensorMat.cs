using System.Collections.Generic;
using telmeren.SensorMat.DAQ;
using telmeren.SensorMat.Hardware.Sensors;
using telmeren.SensorMat.Hardware.Units;

namespace telmeren.SensorMat.DaqSetup;

/// <summary>
/// This is the most basic daq containing one Sensormat. Since it is only a wrapper for the
/// data aquisition, it does not provide any convenient possiblity to manipulate the underlying
/// DataAquisition. Convenience wrapper can be written to support that
/// </summary>
public class SetupSensorMat : BaseDaqSetup {
	public Hardware.SensorMats.SensorMat SensorMat;
	public SensorGrid SensorGrid;
	public UnitGrid UnitGrid;

	/// <summary>
	/// The setup ID is the mat's ID.
	/// </summary>
	public SetupSensorMat(Hardware.SensorMats.SensorMat sensorMat)
		: base(new List<DAQElement>() {sensorMat}, sensorMat.ID) {
		SensorMat = sensorMat;

		// The mat is both the only element of the list and the master, so setup-level access
		// reaches this one device.
		MasterDAQ = sensorMat;
		// Grids are taken from the mat once here; later replacement of the mat's grids is not
		// reflected.
		SensorGrid = sensorMat.SensorGrid;
		UnitGrid   = sensorMat.UnitGrid;
	}
}
