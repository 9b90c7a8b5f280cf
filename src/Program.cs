/*
 * Starts a window that shows simulated data from two mats. Main registers a climate matrix and a
 * shape mat with one document's DAQ master, then builds a view for each data source with a line
 * and a crosshair on it. Each source gets a timer that asks the simulator for a frame and passes
 * it through ShowFrame. The timers and a details form start only once the window is shown.
 */
using System;
using System.Windows.Forms;
using telmeren.SensorMat.Data;
using telmeren.SensorMat.DataSources;
using telmeren.SensorMat.DaqSetup;
using telmeren.SensorMat.Gui.DataViewers;
using telmeren.SensorMat.Hardware.SensorMats;
using telmeren.SensorMat.Hardware.Sensors;
using telmeren.SensorMat.Hardware.Units;
using telmeren.SensorMat.Stubs;
using telmeren.SensorMat.Surface;

namespace telmeren.SensorMat
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();

            var document = new Document.Document();
            // 6 by 8 cells, all SHT31 except for a Dummy at cell 5.7, which is the last one.
            var climate = new SensorMatrix("climate", Grid(6, 8, (unit, id) => id == "5.7" ? new Dummy(unit, id) : new SHT31(unit, id)), 25);
            var shape = new IdoShape("shape", Grid(8, 8, (unit, id) => new Accelerometer(unit, id)), 20);
            document.DAQMaster.DAQs.Add(climate);
            document.DAQMaster.DAQs.Add(shape);
            var mats = new SimulatedMats(document.DAQMaster);

            var window = new Form { Text = "SensorMat", ClientSize = new System.Drawing.Size(1100, 500) };
            foreach (DataSource2D source in new DataSource2D[] { new HumiditySource(climate), new IdentationHans(shape, SurfaceType.FIXED, Interpolation.MEDIUM) })
            {
                double[] x = source.Grid.X, y = source.Grid.Y;
                // The line runs between the first and last grid coordinates; the crosshair sits at
                // index Length/3 of x and Length/2 of y.
                source.Items.Add(new LineItem(source, new SectionPoint(x[0], y[0]), new SectionPoint(x[x.Length - 1], y[y.Length - 1])));
                source.Items.Add(new CrosshairItem(source, new SectionPoint(x[x.Length / 3], y[y.Length / 2])));
                var view = new CrossSections(source) { Dock = window.Controls.Count == 0 ? DockStyle.Fill : DockStyle.Left, Width = 550 };
                window.Controls.Add(view);

                var mat = ((SetupSensorMat)source.Setup).SensorMat;
                // Declared inside the loop so that each timer's closure counts its own frames; the
                // pre-increment makes the first shown frame 1.
                int frameIndex = 0;
                var timer = new Timer { Interval = mat.Interval };
                timer.Tick += (sender, e) => ShowFrame(mats.Frame(mat, DateTime.Now), document, source, view, ++frameIndex);
                window.Shown += (sender, e) => timer.Start();
            }
            window.Shown += (sender, e) => new Forms.DaqDetails(document)
            {
                StartPosition = FormStartPosition.Manual,
                Location = new System.Drawing.Point(window.Left, window.Bottom)
            }.Show(window);
            Application.Run(window);
        }

        private static SensorGrid Grid(int rows, int cols, Func<Unit, string, Sensor> sensor)
        {
            var grid = new SensorGrid(rows, cols);
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    grid[r, c] = sensor(new Unit("unit " + r), r + "." + c);
            return grid;
        }

        /// <summary>
        /// Takes a mat's frame through the document's parser and the data source to the view.
        /// </summary>
        internal static void ShowFrame(byte[] bytes, Document.Document document, DataSource2D source, DataViewerElement view, int frameIndex)
        {
            // The document's master is needed to find which DAQ the bytes belong to; the source
            // then turns the raw frame into a 2D frame whose values the view draws.
            var frame = Document.DataFrame.Parse(bytes, document.DAQMaster);
            var values = (DataSource2D.DataFrame)source.AddData(new DataFrameRawData(frame.TimeStamp, frameIndex, frame.Data));
            view.ShowValues(frameIndex, frame.TimeStamp, values.Values);
        }
    }
}
