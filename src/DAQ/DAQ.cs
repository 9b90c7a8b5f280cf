using System.Collections.Generic;
using telmeren.SensorMat.Hardware.Sensors;

namespace telmeren.SensorMat.DAQ;

public class DAQElement {
	public string ID { get; set; }
}

/// <summary>
/// A data acquisition controller. Its frames carry its sensors in the order of Sensors.
/// </summary>
public class DAQ : DAQElement {
	public SensorList Sensors { get; } = new SensorList();

	/// <summary>
	/// Milliseconds between two measurements.
	/// </summary>
	public int Interval { get; set; } = 1000;
}

/// <summary>
/// The controllers of a document; a frame's first byte is the index of its controller here.
/// </summary>
public class DAQMaster {
	public List<DAQ> DAQs { get; } = new List<DAQ>();
}
