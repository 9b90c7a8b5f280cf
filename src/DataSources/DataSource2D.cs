using System;
using System.Linq;
using System.Xml.Linq;
using telmeren.Math.Numerics.Interpolation;
using telmeren.SensorMat.DAQ;
using telmeren.SensorMat.Data;
using telmeren.SensorMat.DaqSetup;
using telmeren.SensorMat.Hardware.Sensors;
using telmeren.SensorMat.Surface;

namespace telmeren.SensorMat.DataSources
{
    /// <summary>
    /// A source whose frames are maps over the sensor grid of a mat.
    /// </summary>
    public abstract class DataSource2D : DataSource
    {
        public class DataFrame : DataFrameProcessed
        {
            public DataFrame(DateTime time, int frameIndex) : base(time, frameIndex)
            {
            }

            /// <summary>
            /// The map on the source's Grid, v[row, col].
            /// </summary>
            public double[,] Values;
            public SensorValues SensorValues;
        }

        public DataSource2D()
        {
        }

        public DataSource2D(SetupSensorMat setup, SurfaceType type, Interpolation intp) : base(setup)
        {
            SurfaceType = type;
            Interpolation = intp;
            Initialize();
        }

        public SensorGrid SensorGrid { get; private set; }

        /// <summary>
        /// The positions of the sensors in mm, a pitch apart.
        /// </summary>
        public DataGrid GridBase { get; private set; }

        /// <summary>
        /// GridBase with ConvertToSamples(Interpolation) points between neighbours.
        /// </summary>
        public DataGrid Grid { get; private set; }

        /// <summary>
        /// Interpolates from GridBase onto Grid.
        /// </summary>
        public Interp2 Interp { get; private set; }

        public SurfaceType SurfaceType { get; private set; }
        public Interpolation Interpolation { get; private set; }
        public ItemList Items { get; } = new ItemList();

        protected abstract int ConvertToSamples(Interpolation interp);

        public override void Initialize()
        {
            base.Initialize();

            // A restored source finds its mat by ID, as DataSource_Sweator does.
            if (Setup == null)
            {
                var s = DAQs.FirstOrDefault(sf => sf.ID == DaqID);
                if (s == null)
                    throw new Exception("Sensor mat not found: " + DaqID);
                Setup = new SetupSensorMat((Hardware.SensorMats.SensorMat)s);
            }

            var setup = (SetupSensorMat)Setup;
            SensorGrid = setup.SensorGrid;
            double pitch = setup.SensorMat.Pitch;
            int samples = ConvertToSamples(Interpolation);
            GridBase = new DataGrid(Positions(SensorGrid.Cols, pitch, 0), Positions(SensorGrid.Rows, pitch, 0));
            Grid = new DataGrid(Positions(SensorGrid.Cols, pitch, samples), Positions(SensorGrid.Rows, pitch, samples));
            Interp = new Interp2(GridBase.X, GridBase.Y, Grid.X, Grid.Y);
        }

        private static double[] Positions(int sensors, double pitch, int between)
        {
            var positions = new double[(sensors - 1) * (between + 1) + 1];
            for (int i = 0; i < positions.Length; i++)
                positions[i] = i * pitch / (between + 1);
            return positions;
        }

        public override void FromXml(XElement x, DAQMaster daq)
        {
            base.FromXml(x, daq);
            SurfaceType = (SurfaceType)Enum.Parse(typeof(SurfaceType), (string)x.Attribute("SurfaceType"));
            Interpolation = (Interpolation)Enum.Parse(typeof(Interpolation), (string)x.Attribute("Interpolation"));
        }

        /// <summary>
        /// A derived source overrides this or ExtractData(DataFrameRawData); each defaults to the
        /// other.
        /// </summary>
        public virtual double[,] ExtractData(SensorDataCollection data, bool interpolate = true)
            => ((DataFrame)ExtractData(new DataFrameRawData(default(DateTime), -1, data))).Values;

        public override DataFrameProcessed ExtractData(DataFrameRawData dataFrameRawData)
            => new DataFrame(dataFrameRawData.Time, dataFrameRawData.FrameIndex) { Values = ExtractData(dataFrameRawData.SensorData) };

        /// <summary>
        /// The values of a kept frame; null when there is none.
        /// </summary>
        public double[,] GetData(int frameIndex)
            => Frames.TryGetValue(frameIndex, out DataFrameProcessed frame) ? ((DataFrame)frame).Values : null;
    }
}
