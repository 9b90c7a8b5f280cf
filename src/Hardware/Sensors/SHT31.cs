/*
 * Converts raw 16-bit counts held in a SensorRawData dictionary into temperature and relative
 * humidity, and back again. Absolute humidity reuses both of those conversions on the same data,
 * so it needs the 'temp' and 'humd' keys.
 */
using telmeren.SensorMat.Data;
using telmeren.SensorMat.Hardware.Units;
using System;

namespace telmeren.SensorMat.Hardware.Sensors
{
	using Math = System.Math;

	public class SHT31 : SHT, ISensorTemp, ISensorRH, ISensorAH
	{
		public SHT31(Unit unit, string ID) : base(unit, ID) { }
		double ISensorTemp.getValue(SensorRawData c)
		{
			if (!c.ContainsKey("temp"))
				throw new ArgumentOutOfRangeException("Given SensorRawData does not contain 'temp' as expected!");
			ushort temp = (ushort)c["temp"];
			// Maps counts 0..65535 linearly onto -45..130; for example, 32768 gives about 42.5.
			return -45f + 175f * temp / (Math.Pow(2, 16) - 1);
		}
		double ISensorRH.getValue(SensorRawData c)
		{
			if (!c.ContainsKey("humd"))
				throw new ArgumentOutOfRangeException("Given SensorRawData does not contain 'humd' as expected!");
			ushort humd = (ushort)c["humd"];
			return 100f * humd / (Math.Pow(2, 16) - 1);
		}
		double ISensorAH.getValue(SensorRawData c)
		{
			double rh = ((ISensorRH)this).getValue(c);
			double temp = ((ISensorTemp)this).getValue(c);
			// Magnus-type vapour density; for 20 degrees and 50 percent this gives about 8.6.
			return 216.7 * ((rh / 100f * 6.112 * Math.Exp(17.62 * temp / (243.12 + temp))) / (273.15 + temp));
		}
		/// <summary>
		/// The cast truncates the scaled value instead of rounding it.
		/// </summary>
		object ISensorTemp.ToRawValue(double c) => (ushort)((c + 45f) * (Math.Pow(2, 16) - 1) / 175f);
		object ISensorRH.ToRawValue(double c) => (ushort)(c / 100f * (Math.Pow(2, 16) - 1));
	}
}
