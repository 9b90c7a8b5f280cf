/*
 * Tests the data sources that turn raw DAQ frames into 2D grids of values, the Poisson solver used
 * to rebuild surfaces, the restoring of sources from XML against a DAQMaster, frame storage and
 * the saving of MeasurementProperties. Raw frames come from the Mats helpers, fed with a function
 * of row and column or of position. Results are compared with closed-form values.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using telmeren.SensorMat.DAQ;
using telmeren.SensorMat.Data;
using telmeren.SensorMat.DataSources;
using telmeren.SensorMat.Document.MetaData;
using telmeren.SensorMat.Hardware;
using telmeren.SensorMat.Hardware.Sensors;
using telmeren.SensorMat.Hardware.Units;
using telmeren.SensorMat.Surface;
using Xunit;

namespace telmeren.SensorMat.Tests
{
    public class SourceTests
    {
        /// <summary>
        /// For example, Rh(0, 0) = 40, Rh(0, 1) = 43, Rh(1, 0) = 50, Rh(1, 1) = 53 and Rh(0, 2) =
        /// 46.
        /// </summary>
        static double Rh(int r, int c) => 40 + 10 * r + 3 * c;

        [Fact]
        public void HumiditySourceMapsTheSensorsRelativeHumidity()
        {
            var mat = Mats.Climate(2, 3, 10);
            var source = new HumiditySource(mat, Interpolation.NONE);
            var frame = (DataSource2D.DataFrame)source.AddData(new DataFrameRawData(DateTime.Now, 0, Mats.Humidity(mat, Rh)));

            Assert.Equal(55, frame.SensorValues["dummy"]);
            Assert.Equal(Rh(1, 0), frame.SensorValues["r1c0"], 2);
            // Without interpolation the grid's X values are the sensor columns' positions, 10
            // apart, and each grid value is the value of the sensor at that row and column, looked
            // up by its ID.
            Assert.Equal(new[] { 0.0, 10, 20 }, source.Grid.X);
            for (int r = 0; r < 2; r++)
                for (int c = 0; c < 3; c++)
                    Assert.Equal(frame.SensorValues[mat.SensorGrid[r, c].ID], frame.Values[r, c]);
            Assert.Equal(Rh(0, 2), frame.Values[0, 2], 2);
        }

        [Fact]
        public void HumiditySourceInterpolatesBetweenTheSensors()
        {
            var mat = Mats.Climate(2, 3, 10);
            var source = new HumiditySource(mat, Interpolation.MEDIUM);
            var frame = (DataSource2D.DataFrame)source.AddData(new DataFrameRawData(DateTime.Now, 0, Mats.Humidity(mat, Rh)));

            // MEDIUM splits every gap between sensors into thirds: 3 columns give 2 gaps and 7 X
            // nodes, while 2 rows give 1 gap and 4 Y nodes, 10/3 apart.
            Assert.Equal(7, source.Grid.X.Length);
            Assert.Equal(4, source.Grid.Y.Length);
            Assert.Equal(10.0 / 3, source.Grid.Y[1], 9);
            // A third of the way from sensor (0, 0) towards sensor (1, 1), on both axes.
            double expected = (Rh(0, 0) * 4 + Rh(0, 1) * 2 + Rh(1, 0) * 2 + Rh(1, 1)) / 9;
            Assert.Equal(expected, frame.Values[1, 1], 2);
            Assert.Equal(55, frame.Values[3, 6]);
        }

        [Theory]
        [InlineData(SurfaceType.FIXED, Interpolation.NONE)]
        [InlineData(SurfaceType.FREE, Interpolation.NONE)]
        [InlineData(SurfaceType.FIXED, Interpolation.MEDIUM)]
        public void IdentationHansRebuildsABowlFromItsTilts(SurfaceType type, Interpolation interpolation)
        {
            // The bowl z = 0.002 ((x - 40)² + (y - 40)²) mm over a 9 by 9 mat, 10 mm apart: its
            // corners stand 6.4 mm above its centre.
            double Bowl(double x, double y) => 0.002 * ((x - 40) * (x - 40) + (y - 40) * (y - 40));
            var mat = Mats.Shape(9, 9, 10);
            var source = new IdentationHans(mat, type, interpolation);
            // The tilts are the bowl's slopes, dz/dx = 0.004 (x - 40), and likewise for y. The
            // corner rise is 0.002 × (1600 + 1600) = 6.4 mm.
            var raw = Mats.Tilts(mat, (x, y) => (0.004 * (x - 40), 0.004 * (y - 40)));

            double[,] surface = ((DataSource2D.DataFrame)source.AddData(new DataFrameRawData(DateTime.Now, 0, raw))).Values;

            // Because n is odd, mid is the centre node at x = y = 40. The shape is checked
            // relative to that node within 0.05 mm.
            int n = surface.GetLength(0), mid = n / 2;
            Assert.Equal(source.Grid.X.Length, n);
            for (int r = 0; r < n; r++)
                for (int c = 0; c < n; c++)
                    Assert.Equal(Bowl(source.Grid.X[c], source.Grid.Y[r]), surface[r, c] - surface[mid, mid], 0.05);
            Assert.InRange(surface[0, 0] - surface[mid, mid], 6.4 * 0.98, 6.4 * 1.02);
            // FIXED: the border's nodes average 0; FREE: all nodes do.
            var nodes = surface.Cast<double>().Where((v, i) => type == SurfaceType.FREE || i / n % (n - 1) == 0 || i % n % (n - 1) == 0);
            Assert.Equal(0, nodes.Average(), 9);
        }

        [Fact]
        public void IdentationHansCalledFromTwoThreadsKeepsEachCallsReadings()
        {
            var mat = Mats.Shape(9, 9, 10);
            var source = new IdentationHans(mat, SurfaceType.FIXED, Interpolation.NONE);
            var bowl = Mats.Tilts(mat, (x, y) => (0.004 * (x - 40), 0.004 * (y - 40)));
            // The expected centre of the bowl comes from a single-threaded call. A flat mat under
            // FIXED is expected to give exactly 0 at the centre.
            double centre = source.ExtractData(bowl)[4, 4];
            var flat = Mats.Tilts(mat, (x, y) => (0, 0));

            // Two tasks each make 500 calls with their own tilts and count the results whose
            // centre differs exactly from the expected value. Zero for both means concurrent calls
            // never mix each other's readings.
            var calls = new[] { (bowl, centre), (flat, 0.0) }.Select(call => System.Threading.Tasks.Task.Run(() =>
                Enumerable.Range(0, 500).Count(i => source.ExtractData(call.Item1)[4, 4] != call.Item2))).ToArray();
            Assert.Equal(new[] { 0, 0 }, calls.Select(task => task.Result));
        }

        [Fact]
        public void PoissonNeumannRebuildsASurfaceFromItsGradients()
        {
            const int H = 5, W = 6;
            double F(int y, int x) => System.Math.Sin(0.7 * x) + 0.1 * y * y + 0.05 * x * y;
            var gx = new double[H * W];
            var gy = new double[H * W];
            double mean = 0;
            for (int y = 0; y < H; y++)
                for (int x = 0; x < W; x++)
                {
                    // These are forward differences at index y * W + x, and the last row and
                    // column use F just outside the grid.
                    gx[y * W + x] = F(y, x + 1) - F(y, x);
                    gy[y * W + x] = F(y + 1, x) - F(y, x);
                    mean += F(y, x) / (H * W);
                }
            var f = new double[H * W];

            // The solver fills the preallocated f of H * W values. The check shows F is recovered
            // up to a constant, pinned so that the result has zero mean.
            new PoissonNeumann().Solve(H, W, gx, gy, ref f);

            for (int y = 0; y < H; y++)
                for (int x = 0; x < W; x++)
                    Assert.Equal(F(y, x) - mean, f[y * W + x], 9);
        }

        [Fact]
        public void RestoredSweatorSourceFindsItsSweatorAndPassesSensorDataOn()
        {
            var master = new DAQMaster();
            var sweator = new Sweator("sw1");
            sweator.Sensors.Add(new SHT31(new Unit("u"), "s"));
            master.DAQs.Add(new DAQ.DAQ { ID = "other" });
            master.DAQs.Add(sweator);

            var source = new DataSource_Sweator();
            // FromXml only reads the DaqID. Initialize then finds the matching DAQ in the master,
            // past the unrelated "other" entry.
            source.FromXml(new XElement("Source", new XAttribute("DaqID", "sw1")), master);
            source.Initialize();
            Assert.Same(sweator, source.Sweator);
            var data = new SensorDataCollection(sweator.Sensors);
            var frame = source.AddData(new DataFrameRawData(DateTime.Now, 2, data));
            // AddData passes the same SensorDataCollection object on and keeps the raw frame's
            // index.
            Assert.Same(data, frame.SensorDataCollection);
            Assert.Equal(2, frame.FrameIndex);

            var lost = new DataSource_Sweator();
            lost.FromXml(new XElement("Source", new XAttribute("DaqID", "sw2")), master);
            // A missing ID is reported by Initialize, not by FromXml, with the message naming the
            // ID.
            Assert.Equal("Sweator not found: sw2", Assert.Throws<Exception>(() => lost.Initialize()).Message);
        }

        [Fact]
        public void RestoredSource2DFindsItsMat()
        {
            var master = new DAQMaster();
            var mat = Mats.Climate(2, 3, 10);
            master.DAQs.Add(new DAQ.DAQ { ID = "other" });
            master.DAQs.Add(mat);

            var source = new HumiditySource();
            // The attributes give the DAQ ID, the surface type and the interpolation. After
            // Initialize, MEDIUM yields the same 7 X nodes as the directly built source.
            source.FromXml(new XElement("Source", new XAttribute("DaqID", "climate"),
                new XAttribute("SurfaceType", "FREE"), new XAttribute("Interpolation", "MEDIUM")), master);
            source.Initialize();

            Assert.Same(mat.SensorGrid, source.SensorGrid);
            Assert.Equal(Interpolation.MEDIUM, source.Interpolation);
            Assert.Equal(7, source.Grid.X.Length);
            Assert.IsType<DataSources.Quantities.RH>(source.Quantity);
            Assert.Equal(100, source.ColorScale.MaxValue);
        }

        [Fact]
        public void AddDataKeepsFramesForGetData()
        {
            var mat = Mats.Climate(2, 3, 10);
            var source = new HumiditySource(mat, Interpolation.NONE);
            source.AddData(new DataFrameRawData(DateTime.Now, 3, Mats.Humidity(mat, (r, c) => 30)));
            source.AddData(new DataFrameRawData(DateTime.Now, 4, Mats.Humidity(mat, (r, c) => 60)));

            // GetData looks frames up by the index carried in the raw frame, not by arrival order,
            // and an index never added gives null.
            Assert.Equal(30, source.GetData(3)[0, 0], 2);
            Assert.Equal(60, source.GetData(4)[0, 0], 2);
            Assert.Null(source.GetData(5));
        }

        [Fact]
        public void MeasurementPropertiesSaveAndReadBackTheirComments()
        {
            var properties = new MeasurementProperties();
            properties.UserComments.Add("dry");
            properties.UserComments.Add("warm");

            // Comments survive a save and reload in order.
            var restored = new MeasurementProperties(properties.SaveToXml());
            Assert.Equal(new[] { "dry", "warm" }, restored.UserComments);

            // An element without comments still saves an empty UserComments element.
            XElement saved = new MeasurementProperties(new XElement("MeasurementProperties")).SaveToXml();
            Assert.Empty(saved.Element("UserComments").Elements());
        }
    }
}
