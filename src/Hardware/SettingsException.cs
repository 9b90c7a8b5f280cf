/*
 * An exception type with only the standard parameterless and message constructors.
 */
using System;

namespace telmeren.SensorMat.Hardware
{
	public class SettingsException : Exception
	{
		public SettingsException() : base() { }
		public SettingsException(string message) : base(message) { }
	}
}
