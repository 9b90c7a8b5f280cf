using telmeren.SensorMat.Hardware.Sensors;
using telmeren.SensorMat.Hardware.Units;

namespace telmeren.SensorMat.Hardware.SensorMats
{
	/// <summary>
	/// A mat of sensors on a regular grid, read by its own controller; its Sensors are the grid's
	/// sensors row by row.
	/// </summary>
	public class SensorMat : DAQ.DAQ
	{
		public SensorGrid SensorGrid { get; private set; }
		public UnitGrid UnitGrid { get; private set; }

		/// <summary>
		/// Distance between neighbouring sensors in mm.
		/// </summary>
		public double Pitch { get; private set; }

		public SensorMat(string ID, SensorGrid sensorGrid, double pitch)
		{
			this.ID = ID;
			SensorGrid = sensorGrid;
			Pitch = pitch;
			UnitGrid = new UnitGrid(sensorGrid.Rows, sensorGrid.Cols);
			for (int r = 0; r < sensorGrid.Rows; r++)
				for (int c = 0; c < sensorGrid.Cols; c++)
				{
					UnitGrid[r, c] = sensorGrid[r, c].Unit;
					Sensors.Add(sensorGrid[r, c]);
				}
		}
	}

	/// <summary>
	/// The climate mat.
	/// </summary>
	public class SensorMatrix : SensorMat
	{
		public SensorMatrix(string ID, SensorGrid sensorGrid, double pitch) : base(ID, sensorGrid, pitch) { }
	}

	/// <summary>
	/// The shape mat.
	/// </summary>
	public class IdoShape : SensorMat
	{
		public IdoShape(string ID, SensorGrid sensorGrid, double pitch) : base(ID, sensorGrid, pitch) { }
	}
}
