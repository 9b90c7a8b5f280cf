namespace telmeren.SensorMat.Hardware
{
	/// <summary>
	/// A rectangular grid of cells, addressed by row and column.
	/// </summary>
	public class Grid<T>
	{
		private readonly T[,] cells;

		public Grid(int rows, int cols)
		{
			cells = new T[rows, cols];
		}

		public int Rows => cells.GetLength(0);
		public int Cols => cells.GetLength(1);

		public T this[int row, int col]
		{
			get => cells[row, col];
			set => cells[row, col] = value;
		}
	}
}
