using telmeren.SensorMat.Data;
using telmeren.SensorMat.Hardware.Units;
using System;

namespace telmeren.SensorMat.Hardware.Sensors
{
	public class SHT11 : SHT, ISensorTemp, ISensorRH
	{
		public SHT11(Unit unit, string ID) : base(unit, ID) { }
		double ISensorTemp.getValue(SensorRawData c)
		{
			if (!c.ContainsKey("temp"))
				throw new ArgumentOutOfRangeException("Given SensorRawData does not contain 'temp' as expected!");
			// Raw temp is read as ushort; e.g. 6500 gives 65.0 - 40.1 = 24.9 °C.
			return (ushort)c["temp"] * 0.01 - 40.1;
		}
		double ISensorRH.getValue(SensorRawData c)
		{
			if (!c.ContainsKey("humd"))
				throw new ArgumentOutOfRangeException("Given SensorRawData does not contain 'humd' as expected!");
			ushort humd = (ushort)c["humd"];
			// Second-order fit of the raw humidity count; e.g. 1000 gives about 33.03 %RH.
			return -2.0468 + 0.0367 * humd + -1.5955E-6 * humd * humd;
		}
	}
	/// <summary>
	/// Uses the SHT11 conversions unchanged.
	/// </summary>
	public class SHT15 : SHT11
	{
		public SHT15(Unit unit, string ID) : base(unit, ID){ }
	}
}
