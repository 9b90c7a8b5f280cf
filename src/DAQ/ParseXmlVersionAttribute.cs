/*
 * Declares an attribute that carries one settable Version string.
 */
using System;

namespace telmeren.SensorMat.DAQ;

public class ParseXmlVersionAttribute : Attribute {
	public string Version;
}
