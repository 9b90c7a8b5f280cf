/*
 * Tests the GUI viewers that sit on data sources: cross-section charts, a history viewer, the DAQ
 * details dialog and the window-state button. Each test builds a small mat with the Mats helpers
 * and wraps it in a HumiditySource. It hosts the control on a real Form and drives it by showing
 * values, adding frames or clicking buttons. It then reads back ZedGraph curves, child rows or
 * bounds. Forms and dialogs are created in using blocks, so they are disposed when each test ends.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using telmeren.SensorMat.Controls;
using telmeren.SensorMat.Data;
using telmeren.SensorMat.DataSources;
using telmeren.SensorMat.Forms;
using telmeren.SensorMat.Gui.DataViewers;
using telmeren.SensorMat.Surface;
using Xunit;
using CurveItem = ZedGraph.CurveItem;
using ZedGraphControl = ZedGraph.ZedGraphControl;

namespace telmeren.SensorMat.Tests
{
    public class ScreenTests
    {
        /// <summary>
        /// Adding the view to the form and showing the form lays the view out under its dock style.
        /// The Width of 200 only shows when the dock is Left or Right, as in the window-state test.
        /// </summary>
        static CrossSections Show(HumiditySource source, Form form, DockStyle dock = DockStyle.Fill)
        {
            var view = new CrossSections(source) { Dock = dock, Width = 200 };
            form.Controls.Add(view);
            form.Show();
            return view;
        }

        static void AssertCurve(CrossSections view, CrossSectionItem item, Func<double, double> rh)
        {
            // The curve is looked up by the item's ID as a string, and Single requires exactly one
            // chart in the view. It asserts one chart point per sample point, with each Y within
            // 0.005 of rh at that sample's X.
            CurveItem curve = view.Controls.OfType<ZedGraphControl>().Single().GraphPane.CurveList[item.ID.ToString()];
            Assert.Equal(item.SamplePoints.Length, curve.Points.Count);
            for (int i = 0; i < curve.Points.Count; i++)
                Assert.Equal(rh(item.SamplePoints[i].X), curve.Points[i].Y, 0.005);
        }

        [Fact]
        public void CrossSectionsShowTheValuesAlongTheirItems()
        {
            // Humidity changes along x alone, and is 55 at the Dummy's corner (30, 20).
            Func<double, double> first = x => 40 + x / 2, second = x => 70 - x / 2;
            // The humidity lambdas below receive c * 10 as x, so column c stands at x = 10c and
            // the four columns span x from 0 to 30.
            var mat = Mats.Climate(3, 4, 10);
            var source = new HumiditySource(mat, Interpolation.MEDIUM);
            // The line runs across the whole mat, from (0, 0) to (30, 20), and the crosshair sits
            // at its centre.
            var line = new LineItem(source, new SectionPoint(0, 0), new SectionPoint(30, 20));
            var hair = new CrosshairItem(source, new SectionPoint(15, 10));
            source.Items.Add(line);
            using (var form = new Form())
            {
                var view = Show(source, form);
                // The line was added before the view existed and the crosshair only after Show, so
                // the view must pick up items added later as well as those present at
                // construction.
                source.Items.Add(hair);

                source.AddData(new DataFrameRawData(DateTime.Now, 1, Mats.Humidity(mat, (r, c) => first(c * 10))));
                view.ShowValues(1, DateTime.Now, source.GetData(1));
                // With frame 1 shown, the line and both crosshair segments follow first; at x =
                // 30, for example, that is 40 + 15 = 55.
                AssertCurve(view, line, first);
                AssertCurve(view, hair.Segment1, first);
                AssertCurve(view, hair.Segment2, first);

                // A locked line keeps frame 1's values after frame 2 is shown, while the
                // crosshair's segments move on to frame 2, as both the curves and the FrameIndex
                // pair show.
                line.Locked = true;
                source.AddData(new DataFrameRawData(DateTime.Now, 2, Mats.Humidity(mat, (r, c) => second(c * 10))));
                view.ShowValues(2, DateTime.Now, source.GetData(2));
                AssertCurve(view, line, first);
                AssertCurve(view, hair.Segment1, second);
                Assert.Equal((1, 2), (line.FrameIndex, hair.Segment2.FrameIndex));
            }
        }

        /// <summary>
        /// Records every frame the base class passes to AddValues, so the test can see what reached
        /// the viewer.
        /// </summary>
        class HistoryView : DataViewerElementWithHistory
        {
            public HistoryView(DataSource data) : base(data) { }
            public readonly System.Collections.Generic.List<DataFrameRawData> Frames = new System.Collections.Generic.List<DataFrameRawData>();
            protected override void AddValues(DataFrameRawData dataFrame) => Frames.Add(dataFrame);
        }

        [Fact]
        public void HistoryViewsGetEachFrameTheirSourceAdds()
        {
            var mat = Mats.Climate(2, 2, 10);
            var source = new HumiditySource(mat, Interpolation.NONE);
            using (var view = new HistoryView(source))
            {
                var frame = new DataFrameRawData(DateTime.Now, 7, Mats.Humidity(mat, (r, c) => 50));
                source.AddData(frame);
                // Only AddData was called on the source, yet the viewer received that very frame
                // object, so constructing the viewer with the source is enough to hook it up.
                Assert.Same(frame, view.Frames.Single());
            }
        }

        [Fact]
        public void DaqDetailsListsTheDocumentsControllers()
        {
            var document = new Document.Document();
            document.DAQMaster.DAQs.Add(Mats.Climate(2, 2, 10));
            document.DAQMaster.DAQs.Add(new DAQ.DAQ { ID = "spare", Interval = 500 });
            using (var dialog = new DaqDetails(document))
            {
                dialog.Show();
                var list = dialog.Controls.OfType<DaqControllerList>().Single();
                // Rows reads the list's first child on every call, so after RefreshDetails it sees
                // the rebuilt rows.
                Control[] Rows() => list.Controls[0].Controls.Cast<Control>().ToArray();
                // Each row reads "ID: every N ms, K sensors". The 2 by 2 climate mat shows 4
                // sensors and 1000 ms, and the spare DAQ shows its own 500 ms and no sensors.
                Assert.Equal(new[] { "climate: every 1000 ms, 4 sensors", "spare: every 500 ms, 0 sensors" }, Rows().Select(r => r.Text));

                var added = new DAQ.DAQ();
                document.DAQMaster.DAQs.Add(added);
                dialog.RefreshDetails();
                // A DAQ added without an ID appears after RefreshDetails as a
                // DaqControllerListItemNew. Filling its text box and number field and clicking OK
                // writes ID and Interval to that DAQ and turns the row into an ordinary summary.
                var item = Assert.IsType<DaqControllerListItemNew>(Rows()[2]);
                item.Controls.OfType<TextBox>().Single().Text = "mat3";
                item.Controls.OfType<NumericUpDown>().Single().Value = 250;
                item.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                Assert.Equal(("mat3", 250), (added.ID, added.Interval));
                Assert.Equal("mat3: every 250 ms, 0 sensors", Rows()[2].Text);

                document.DAQMaster.DAQs.Add(new DAQ.DAQ());
                dialog.RefreshDetails();
                // Cancel on a new row removes both that DAQ and its row, taking the count from 4
                // back to 3.
                Rows()[3].Controls.OfType<Button>().Single(b => b.Text == "Cancel").PerformClick();
                Assert.Equal(3, document.DAQMaster.DAQs.Count);
                Assert.Equal(3, Rows().Length);
            }
        }

        [Fact]
        public void WindowStateButtonMaximisesTheViewAndRestoresIt()
        {
            var source = new HumiditySource(Mats.Climate(2, 2, 10), Interpolation.NONE);
            using (var form = new Form { ClientSize = new System.Drawing.Size(600, 400) })
            {
                var left = Show(source, form, DockStyle.Left);
                var right = Show(source, form);
                // Bringing the filled view to the front makes WinForms dock it last, so it takes
                // the 400 pixels left of the 600-wide client area.
                right.BringToFront();
                Button button = left.Controls.OfType<Button>().Single();
                // These bounds are taken before any click and are checked again after the restore.
                var rightBounds = right.Bounds;

                // The first click makes the left view cover the whole client area and puts it at
                // child index 0, in front.
                button.PerformClick();
                Assert.Equal(form.ClientRectangle, left.Bounds);
                Assert.Equal(0, form.Controls.GetChildIndex(left));

                // The second click brings back Dock Left with the 200 by 400 bounds, and the right
                // view ends where it started.
                button.PerformClick();
                Assert.Equal(DockStyle.Left, left.Dock);
                Assert.Equal(new System.Drawing.Rectangle(0, 0, 200, 400), left.Bounds);
                Assert.Equal(new System.Drawing.Rectangle(200, 0, 400, 400), rightBounds);
                Assert.Equal(rightBounds, right.Bounds);
            }
        }
    }
}
