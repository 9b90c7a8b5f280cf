/*
 * Describes relative humidity: symbol %, one decimal, an Unknown unit and the Humidity colour
 * scale.
 */
using telmeren.Drawing;
using telmeren.SensorMat.DataSources.Quantities.Units;

namespace telmeren.SensorMat.DataSources.Quantities
{
	public class RH : Quantity
	{
		public RH() : base("Relative Humidity")
		{
			Symbol = "%";
			Unit = new Unknown();
			DecimalPlaces = 1;
			ColorScale = ColorScale.Humidity;
		}
	}
}
