/*
 * Preset quantity for acceleration: symbol m/s², an unknown unit, three decimal places and the
 * IdoGrad color scale.
 */
using telmeren.Drawing;
using telmeren.SensorMat.DataSources.Quantities.Units;

namespace telmeren.SensorMat.DataSources.Quantities
{
	public class Acceleration : Quantity
	{
		public Acceleration() : base("Acceleration")
		{
			Name = "Acceleration";
			Symbol = "m/s²";
			Unit = new Unknown();
			DecimalPlaces = 3;
			ColorScale = ColorScale.IdoGrad;
		}
	}
}
