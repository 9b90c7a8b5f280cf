using telmeren.SensorMat.Data;
using telmeren.SensorMat.Hardware.Units;
using System;

namespace telmeren.SensorMat.Hardware.Sensors
{
	using Math = System.Math;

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
		/// <summary>
		/// Inverses of the two formulas, rounded to the nearest count; for humidity the root of the
		/// quadratic below its vertex, where the sensor's counts lie.
		/// </summary>
		object ISensorTemp.ToRawValue(double c) => (ushort)Math.Round((c + 40.1) / 0.01);
		object ISensorRH.ToRawValue(double c)
			=> (ushort)Math.Round((0.0367 - Math.Sqrt(0.0367 * 0.0367 - 4 * 1.5955E-6 * (2.0468 + c))) / (2 * 1.5955E-6));
	}
	/// <summary>
	/// Uses the SHT11 conversions unchanged.
	/// </summary>
	public class SHT15 : SHT11
	{
		public SHT15(Unit unit, string ID) : base(unit, ID){ }
	}
}
