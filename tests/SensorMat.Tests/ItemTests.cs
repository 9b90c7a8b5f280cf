/*
 * Unit tests of item lists' events, selection and duplication, of a crosshair's segments, and of
 * copying a line strip. They all use a 3 by 4 climate source with no interpolation, whose grid
 * spans 0 to 30 in x and 0 to 20 in y. The expected event list records the exact order in which
 * both kinds of list raise their events.
 */
using System.Collections.Generic;
using System.Linq;
using telmeren.SensorMat.DataSources;
using telmeren.SensorMat.Surface;
using Xunit;

namespace telmeren.SensorMat.Tests
{
    public class ItemTests
    {
        static readonly HumiditySource source = new HumiditySource(Mats.Climate(3, 4, 10), Interpolation.NONE);

        static SectionPoint P(double x, double y) => new SectionPoint(x, y);

        [Fact]
        public void ItemListsSelectDuplicateAndRemoveItems()
        {
            var events = new List<string>();
            var items = new ItemList();
            items.ItemAdded += (s, e) => events.Add("added " + e.Item.ID);
            items.ItemRemoved += (s, e) => events.Add("removed " + e.Item.ID);
            items.SelectedItemChanged += (s, e) => events.Add("selected " + e.Item?.ID);
            items.LockesUpdated += (s, e) => events.Add("locked " + e.Item.ID);
            items.ItemChanged += (s, e) => events.Add("changed " + e.Item.ID);
            items.ItemPropertiesChanged += (s, e) => events.Add("properties " + e.Item.ID);
            var cross = new CrossItemList();
            cross.ItemAdded += (s, e) => events.Add("cross added " + e.Item.ID);
            cross.ItemRemoved += (s, e) => events.Add("cross removed " + e.Item.ID);
            cross.SelectedItemChanged += (s, e) => events.Add("cross selected " + e.Item?.ID);
            cross.LockesUpdated += (s, e) => events.Add("cross locked " + e.Item.ID);
            cross.ItemChanged += (s, e) => events.Add("cross changed " + e.Item.ID);
            cross.ItemPropertiesChanged += (s, e) => events.Add("cross properties " + e.Item.ID);

            var line = new LineItem(source, P(0, 0), P(20, 10));
            var hair = new CrosshairItem(source, P(10, 10));
            items.Add(line);
            items.Add(hair);
            // The crosshair's first segment is added as an item of its own, so after duplication
            // the list holds four items and the copy is at index 3.
            items.Add(hair.Segment1);
            items.SelectedItem = line;
            // Duplicating selects the copy and locks and deselects the original, raising added and
            // locked events but no selection event.
            items.DuplicateSelected();
            var copy = (LineItem)items[3];
            Assert.Same(copy, items.SelectedItem);
            Assert.True(line.Locked && !line.Selected && !copy.Locked);
            copy.ControlPoints = new[] { P(0, 5), P(30, 5) };
            copy.Visible = false;
            // Removing the crosshair also removes its segment, which is reported first.
            items.Remove(hair);
            Assert.Equal(new Item[] { line, copy }, items.ToArray());

            var other = new CrosshairItem(source, P(20, 10));
            cross.Add(line);
            cross.Add(other);
            cross.SelectedItem = other;
            cross.DuplicateSelected();
            var otherCopy = (CrosshairItem)cross[2];
            Assert.Same(otherCopy, cross.SelectedItem);
            Assert.True(other.Locked && !other.Selected && !otherCopy.Locked);
            // Changing only the colour raises a properties event and no changed event; moving the
            // copy's control points above did raise changed.
            otherCopy.Color = System.Drawing.Color.Black;
            cross.Remove(line);
            Assert.Equal(new Item[] { other, otherCopy }, cross.ToArray());

            Assert.Equal(new[]
            {
                $"added {line.ID}", $"added {hair.ID}", $"added {hair.Segment1.ID}", $"selected {line.ID}",
                $"added {copy.ID}", $"locked {line.ID}", $"changed {copy.ID}", $"properties {copy.ID}",
                $"removed {hair.Segment1.ID}", $"removed {hair.ID}",
                $"cross added {line.ID}", $"cross added {other.ID}", $"cross selected {other.ID}",
                $"cross added {otherCopy.ID}", $"cross locked {other.ID}", $"cross properties {otherCopy.ID}", $"cross removed {line.ID}"
            }, events);
        }

        [Fact]
        public void CrosshairSpansTheGridAndPassesItsStateToItsSegments()
        {
            var hair = new CrosshairItem(source, P(10, 5));
            hair.Locked = true;
            hair.FrameIndex = 7;

            // The horizontal segment runs along y 5 and the vertical one along x 10, each across
            // the whole grid.
            Assert.Equal(new[] { (0.0, 5.0), (30.0, 5.0) }, hair.Segment1.ControlPoints.Select(p => (p.X, p.Y)));
            Assert.Equal(new[] { (10.0, 0.0), (10.0, 20.0) }, hair.Segment2.ControlPoints.Select(p => (p.X, p.Y)));
            Assert.All(hair.Items, s => Assert.True(s.Locked && s.FrameIndex == 7));
        }

        [Fact]
        public void CopiedLineHasTheOriginalsPointsAndANewID()
        {
            var line = new LineStripItem(source, P(0, 0), P(3, 4), P(3, 6));
            line.FrameIndex = 4;
            var copy = (LineStripItem)line.Copy();

            Assert.NotEqual(line.ID, copy.ID);
            Assert.Equal(4, copy.FrameIndex);
            Assert.Equal(line.ControlPoints.Select(p => (p.X, p.Y)), copy.ControlPoints.Select(p => (p.X, p.Y)));
            // One sample a mm along the strip, its corners included.
            Assert.Equal(8, copy.SamplePoints.Length);
            // Sample 3 lies 3 along the first leg, which is three fifths of (3, 4).
            Assert.Equal((1.8, 2.4), (copy.SamplePoints[3].X, copy.SamplePoints[3].Y));
            // Sample 6 lies 1 past the corner at (3, 4).
            Assert.Equal((3.0, 5.0), (copy.SamplePoints[6].X, copy.SamplePoints[6].Y));
        }
    }
}
