/*
 * Two abstract 2D data sources, one for an IdoShape and one for a SensorMatrix, each wrapping its
 * hardware in a SetupSensorMat for the DataSource2D base. In each, Initialize runs the base first,
 * then sizes per-sensor buffers from SensorGrid and builds one SurfaceReconstructer over Grid and
 * another over GridBase, both with the same SurfaceType. The two classes map interpolation levels
 * to different sample counts.
 */
using telmeren.Math;
using telmeren.SensorMat.DAQ;
using telmeren.SensorMat.Data;
using telmeren.SensorMat.Hardware.SensorMats;
using telmeren.SensorMat.Surface;
using System.Xml.Linq;

namespace telmeren.SensorMat.DataSources
{
	/// <summary>
	/// For internal use of the IdoShape only
	/// </summary>
	public abstract class DataSource2DIdoShape : DataSource2D
	{
		protected SurfaceReconstructer surfer;
		protected SurfaceReconstructer surferBase;
		protected IdoShape idoshape;
		protected double[,] GradientX, GradientY, GradientZ;
		protected bool[,] error;

		/// <summary>
		/// Constructor to allow reflection instantiation with new
		/// </summary>
		public DataSource2DIdoShape()
            : base()
		{
		}

		public DataSource2DIdoShape(IdoShape idoshape, SurfaceType type, Interpolation intp)
			: base(new telmeren.SensorMat.DaqSetup.SetupSensorMat(idoshape), type, intp)
		{
			this.idoshape = idoshape;
		}

		/// <summary>
		/// Maps the interpolation level to a sample count: NONE gives 0, MEDIUM 3 and FINE 6, and
		/// any other value falls back to 0 like NONE.
		/// </summary>
		protected override int ConvertToSamples(Interpolation interp)
		{
			switch (interp)
			{
				case Interpolation.NONE: return 0;
				case Interpolation.MEDIUM: return 3;
				case Interpolation.FINE: return 6;
				default: return 0;
			}
		}

		/// <summary>
		/// Only delegates to the base, so no IdoShape-specific settings are read here.
		/// </summary>
		public override void FromXml(XElement x, DAQMaster daq)
		{
			base.FromXml(x, daq);
		}

		public override void Initialize()
		{
			base.Initialize();

			// These buffers hold one cell per sensor, so they use SensorGrid's size, while the
			// reconstructers below work on Grid and GridBase.
			GradientX = new double[SensorGrid.Rows, SensorGrid.Cols];
			GradientY = new double[SensorGrid.Rows, SensorGrid.Cols];
			GradientZ = new double[SensorGrid.Rows, SensorGrid.Cols];
			error = new bool[SensorGrid.Rows, SensorGrid.Cols];

			surfer = new SurfaceReconstructer(Grid, SurfaceType);
			surferBase = new SurfaceReconstructer(GridBase, SurfaceType);
		}
	}

	public abstract class SensorMatrixDataSource : DataSource2D
	{
		protected SurfaceReconstructer surfer;
		protected SurfaceReconstructer surferBase;
		protected SensorMatrix _µclimat;

		protected double[,] temp, rh, ah;
		protected bool[,] error;

		protected SensorMatrixDataSource()
		{
		}

		public SensorMatrixDataSource(SensorMatrix µCliMat, SurfaceType type, Interpolation intp)
			: base(new telmeren.SensorMat.DaqSetup.SetupSensorMat(µCliMat), type, intp)
		{
			_µclimat = µCliMat;
		}

		/// <summary>
		/// MEDIUM gives 2 samples and FINE 10, unlike the IdoShape source's 3 and 6; unknown values
		/// yield 0.
		/// </summary>
		protected override int ConvertToSamples(Interpolation interp)
		{
			switch (interp)
			{
				case Interpolation.NONE: return 0;
				case Interpolation.MEDIUM: return 2;
				case Interpolation.FINE: return 10;
				default: return 0;
			}
		}

		public override void Initialize()
		{
			base.Initialize();

			// All four arrays share SensorGrid's row and column counts, so they line up cell for
			// cell.
			temp = new double[SensorGrid.Rows, SensorGrid.Cols];
			rh = new double[SensorGrid.Rows, SensorGrid.Cols];
			ah = new double[SensorGrid.Rows, SensorGrid.Cols];
			error = new bool[SensorGrid.Rows, SensorGrid.Cols];
			surfer = new SurfaceReconstructer(Grid, SurfaceType);
			surferBase = new SurfaceReconstructer(GridBase, SurfaceType);
		}
	}
}
