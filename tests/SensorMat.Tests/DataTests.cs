/*
 * Unit tests of how the filter handles spikes, of the segment tool's bounds and binary mode, and
 * of the settings type each app builder creates.
 */
using telmeren.SensorMat.Data;
using Xunit;

namespace telmeren.SensorMat.Tests
{
    public class DataTests
    {
        [Fact]
        public void FilterSmoothsAndReplacesSpikesByTheRunningAverage()
        {
            var filter = new Filter();
            Assert.Equal(100, filter.AddValue(100));
            Assert.Equal(150, filter.AddValue(200));
            // The spike gives the average and feeds it back: the window becomes 200, 150.
            Assert.Equal(150, filter.AddValue(short.MaxValue));
            // With 150 and 100 in the window, the mean is 125.
            Assert.Equal(125, filter.AddValue(100));
        }

        [Fact]
        public void SegmentToolKeepsZeroesAndBinarisesByItsBounds()
        {
            var values = new double[,] { { 1, 2, 3 }, { 5, 6, 0 } };
            var tool = new SegmentTool(2, 5);
            // The bounds are inclusive: 1 and 6 fall outside 2..5 and become 0, while 2, 3 and 5
            // stay and the 0 stays 0.
            Assert.Equal(new double[,] { { 0, 2, 3 }, { 5, 0, 0 } }, tool.Apply(values));
            tool.MakeBinary = true;
            Assert.Equal(new double[,] { { 0, 1, 1 }, { 1, 0, 0 } }, tool.Apply(values));
            // A tool built without bounds leaves the values unchanged.
            Assert.Equal(values, new SegmentTool { MakeBinary = false }.Apply(values));
        }

        [Fact]
        public void EachAppBuilderReturnsItsOwnSettingsWithThePath()
        {
            Settings.IAppBuilder builder = new Settings.IdoShape.AppBuilder();
            var settings = builder.CreateNewUserSettings("ido.json");
            Assert.IsType<Settings.IdoShape.UserSettings>(settings);
            // The settings object keeps the path it was created for.
            Assert.Equal("ido.json", settings._filename);

            builder = new Settings.CommandLine.AppBuilder();
            settings = builder.CreateNewUserSettings("cli.json");
            Assert.IsType<Settings.CommandLine.UserSettings>(settings);
            Assert.Equal("cli.json", settings._filename);
        }
    }
}
