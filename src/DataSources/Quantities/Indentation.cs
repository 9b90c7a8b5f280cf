/*
 * Describes indentation: symbol mm, two decimals, an Unknown unit and the IdoGrad colour scale.
 */
using telmeren.Drawing;
using telmeren.SensorMat.DataSources.Quantities.Units;

namespace telmeren.SensorMat.DataSources.Quantities
{
	public class Indentation : Quantity
	{
		public Indentation() : base("Indentation")
		{
			Symbol = "mm";
			Unit = new Unknown();
			DecimalPlaces = 2;
			ColorScale = ColorScale.IdoGrad;
		}
	}
}
