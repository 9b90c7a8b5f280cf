using System.Collections.Generic;
using telmeren.SensorMat.DAQ;
using telmeren.SensorMat.Hardware;

namespace telmeren.SensorMat.DaqSetup;

/// <summary>
/// This is the most basic daq containing one Sweator. Since it is only a wrapper for the
/// data aquisition, it does not provide any convenient possiblity to manipulate the underlying
/// DataAquisition. Convenience wrapper can be written to support that
/// </summary>
public class SweatorSetup : BaseDaqSetup {
	public Sweator Sweator => _sweator;

	private Sweator _sweator;

	/// <summary>
	/// The setup ID is the sweator's ID, and the sweator is the single DAQ element.
	/// </summary>
	public SweatorSetup(Sweator sweator)
		: base(new List<DAQElement>() {sweator}, sweator.ID) {
		SetSweator(sweator);

		// The sweator is also the master, since it is the only device in this setup.
		MasterDAQ = sweator;
	}

	private void SetSweator(Sweator sweator) {
		_sweator = sweator;
	}
}
