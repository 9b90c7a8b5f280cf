using System;
using telmeren.Drawing;

namespace telmeren.SensorMat.DataSources.Quantities
{
	/// <summary>
	/// A physical quantity a data source gives, with the unit its values are shown in.
	/// </summary>
	public class Quantity
	{
		public class UnitChangedEventArgs : EventArgs
		{
			/// <summary>
			/// Scales a value in the old unit into the new one.
			/// </summary>
			public double Factor { get; private set; }

			public UnitChangedEventArgs(double factor)
			{
				Factor = factor;
			}
		}

		public delegate void UnitChanged_Delegate(object sender, UnitChangedEventArgs e);
		public event UnitChanged_Delegate UnitChanged;

		private Units.Unit unit;

		public Quantity(string name)
		{
			Name = name;
		}

		public string Name { get; set; }
		public string Symbol { get; set; }
		public int DecimalPlaces { get; set; }
		public ColorScale ColorScale { get; set; }

		public Units.Unit Unit
		{
			get => unit;
			set
			{
				Units.Unit old = unit;
				unit = value;
				if (old != null)
					UnitChanged?.Invoke(this, new UnitChangedEventArgs(value.Convert(1) / old.Convert(1)));
			}
		}

		/// <summary>
		/// Name and symbol, as an axis title shows them.
		/// </summary>
		public override string ToString() => Name + " [" + Symbol + "]";
	}
}
