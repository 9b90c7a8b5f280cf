/*
 * Builds a crosshair from one centre point. It has a horizontal LineItem across the full X range
 * of the source grid at the centre's Y, and a vertical LineItem across the full Y range at the
 * centre's X. Each overridden setter copies the value onto both segments before storing it on the
 * base. The XML form adds the centre to the base attributes.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Linq;

namespace telmeren.SensorMat.DataSources
{
    /// <summary>
    /// Two cross sections through a centre, each across the whole grid of its source: Segment1
    /// along the centre's row, Segment2 along its column. Locked, FrameIndex, Color and Visible
    /// pass on to both.
    /// </summary>
    public class CrosshairItem : Section
    {
        /// <summary>
        /// Leaves Source, Center and both segments unset; Item.Copy assigns Source and then calls
        /// FromXml, which builds the segments.
        /// </summary>
        public CrosshairItem()
        {
        }

        public CrosshairItem(DataSource2D src, SectionPoint center) : base(src)
        {
            SetCenter(center);
        }

        public SectionPoint Center { get; private set; }
        public LineItem Segment1 { get; private set; }
        public LineItem Segment2 { get; private set; }

        public override IEnumerable<Item> Items => new Item[] { Segment1, Segment2 };

        /// <summary>
        /// Needs a grid with at least one value per axis, since it reads the first and last
        /// entries. Example: grid X running 0 to 100 and centre (30, 40) give Segment1 from (0, 40)
        /// to (100, 40) and Segment2 from (30, first Y) to (30, last Y).
        /// </summary>
        private void SetCenter(SectionPoint center)
        {
            Center = center;
            double[] x = Source.Grid.X, y = Source.Grid.Y;
            Segment1 = new LineItem(Source, new SectionPoint(x[0], center.Y), new SectionPoint(x[x.Length - 1], center.Y));
            Segment2 = new LineItem(Source, new SectionPoint(center.X, y[0]), new SectionPoint(center.X, y[y.Length - 1]));
            // The new segments start with their own defaults, so these self-assignments push the
            // crosshair's current values through the overridden setters onto both.
            Color = Color;
            Visible = Visible;
            Locked = Locked;
            FrameIndex = FrameIndex;
        }

        public override Color Color
        {
            get => base.Color;
            set { Segment1.Color = value; Segment2.Color = value; base.Color = value; }
        }

        public override bool Visible
        {
            get => base.Visible;
            set { Segment1.Visible = value; Segment2.Visible = value; base.Visible = value; }
        }

        public override bool Locked
        {
            get => base.Locked;
            set { Segment1.Locked = value; Segment2.Locked = value; base.Locked = value; }
        }

        public override int FrameIndex
        {
            get => base.FrameIndex;
            set { Segment1.FrameIndex = value; Segment2.FrameIndex = value; base.FrameIndex = value; }
        }

        public override XElement ToXml()
        {
            XElement e = base.ToXml();
            e.Add(new XAttribute("X", Center.X), new XAttribute("Y", Center.Y));
            return e;
        }

        /// <summary>
        /// SetCenter must run before base.FromXml, because the overridden setters that base.FromXml
        /// calls write into the segments SetCenter creates.
        /// </summary>
        public override void FromXml(XElement e)
        {
            SetCenter(new SectionPoint((double)e.Attribute("X"), (double)e.Attribute("Y")));
            base.FromXml(e);
        }
    }
}
