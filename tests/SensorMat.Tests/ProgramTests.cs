/*
 * Checks that one simulated frame, passed through Program.ShowFrame, reaches the view as the
 * source's stored frame, with the simulated humidity in each cell.
 */
using System;
using System.Windows.Forms;
using telmeren.SensorMat.DataSources;
using telmeren.SensorMat.Gui.DataViewers;
using telmeren.SensorMat.Stubs;
using telmeren.SensorMat.Surface;
using Xunit;

namespace telmeren.SensorMat.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void AFrameFromTheMatsReachesTheViewAsTheSourcesMap()
        {
            var document = new Document.Document();
            var mat = Mats.Climate(3, 4, 25);
            // The shape mat is registered first, so parsing has to pick the climate DAQ by the
            // index the frame carries.
            document.DAQMaster.DAQs.Add(Mats.Shape(2, 2, 10));
            document.DAQMaster.DAQs.Add(mat);
            var mats = new SimulatedMats(document.DAQMaster);
            var source = new HumiditySource(mat, Interpolation.NONE);
            source.Items.Add(new LineItem(source, new SectionPoint(0, 0), new SectionPoint(75, 50)));
            var time = new DateTime(2026, 12, 14, 10, 0, 3);
            using (var form = new Form())
            {
                var view = new CrossSections(source);
                form.Controls.Add(view);
                form.Show();

                Program.ShowFrame(mats.Frame(mat, time), document, source, view, 6);

                Assert.Equal(6, view.FrameIndex);
                Assert.Same(source.GetData(6), view.CurrentValues);
                for (int r = 0; r < 3; r++)
                    for (int c = 0; c < 4; c++)
                        Assert.Equal(r == 2 && c == 3 ? 55 : mats.Humidity(c * 25, r * 25, time), view.CurrentValues[r, c], 0.002);
            }
        }
    }
}
