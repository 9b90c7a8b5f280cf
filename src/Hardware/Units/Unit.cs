using System.Collections.Generic;

namespace telmeren.SensorMat.Hardware.Units
{
	/// <summary>
	/// A board that carries sensors.
	/// </summary>
	public class Unit
	{
		public string ID { get; private set; }

		public Unit(string ID)
		{
			this.ID = ID;
		}
	}

	public class UnitList : List<Unit> { }

	/// <summary>
	/// The units of a mat's sensors, cell by cell.
	/// </summary>
	public class UnitGrid : Grid<Unit>
	{
		public UnitGrid(int rows, int cols) : base(rows, cols) { }
	}
}
