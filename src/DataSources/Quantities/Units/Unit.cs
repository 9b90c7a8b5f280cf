namespace telmeren.SensorMat.DataSources.Quantities.Units
{
	/// <summary>
	/// A unit a quantity's values are shown in.
	/// </summary>
	public abstract class Unit
	{
		/// <summary>
		/// Converts a value of the quantity's base unit into this unit.
		/// </summary>
		public abstract double Convert(double value);

		public abstract string ToString(float value, bool withSymbol);
	}

	/// <summary>
	/// No conversion and no symbol.
	/// </summary>
	public class Unknown : Unit
	{
		public override double Convert(double value) => value;

		public override string ToString(float value, bool withSymbol) => value.ToString();
	}
}
