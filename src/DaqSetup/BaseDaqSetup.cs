/*
 * Holds a setup's ID, fixed at construction, and a MasterDAQ that only derived classes may assign.
 */
using System.Collections.Generic;
using telmeren.SensorMat.DAQ;

namespace telmeren.SensorMat.DaqSetup;

public class BaseDaqSetup {
	public string ID { get; }
	public DAQ.DAQ MasterDAQ { get; protected set; }

	public BaseDaqSetup(List<DAQElement> elements, string ID) {
		this.ID = ID;
	}
}
