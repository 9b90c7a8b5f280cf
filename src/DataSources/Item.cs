/*
 * Base for marks on a 2D source: colour, visibility, lock and frame index, a process-wide
 * increasing ID, and an XML round trip. The Color and Visible setters raise ItemPropertiesChanged,
 * Locked raises LockedChanged only on a real change, and FrameIndex raises nothing. Subclasses
 * call OnItemChanged when their geometry moves. Copy makes a fresh instance and replays ToXml into
 * FromXml, so a subclass that adds state must extend both the same way.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Xml.Linq;

namespace telmeren.SensorMat.DataSources
{
    /// <summary>
    /// Something the user marks on a 2D data source, such as a cross section.
    /// </summary>
    public abstract class Item
    {
        /// <summary>
        /// Cycles through ten colours by index modulo ten: ID 1 gets Blue, ID 10 gets Red, and ID
        /// 11 gets Blue again.
        /// </summary>
        public static class Colors
        {
            private static readonly Color[] palette =
            {
                Color.Red, Color.Blue, Color.Green, Color.DarkOrange, Color.Purple,
                Color.Teal, Color.Brown, Color.Magenta, Color.Olive, Color.Navy
            };

            public static Color GetColorByIndex(int index) => palette[index % palette.Length];
        }

        public delegate void ItemChangedEventHandler(object sender, EventArgs e);
        public delegate void ItemPropertiesChangedEventHandler(object sender, ItemChangedEventArgs e);
        public delegate void LockedChangedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Occurs when the item's geometry has changed.
        /// </summary>
        public event ItemChangedEventHandler ItemChanged;

        /// <summary>
        /// Occurs when the item's colour or visibility has changed.
        /// </summary>
        public event ItemPropertiesChangedEventHandler ItemPropertiesChanged;

        public event LockedChangedEventHandler LockedChanged;

        /// <summary>
        /// Shared by every item type and never reset, so each new instance, including copies, gets
        /// the next number.
        /// </summary>
        private static int lastID;
        private Color color;
        private bool visible = true;
        private bool locked;
        private int frameIndex;

        /// <summary>
        /// Parameterless constructor for de-serialization purposes only.
        /// </summary>
        public Item()
        {
            // The first item built gets ID 1. The colour is written to the field, so no event
            // fires and no overriding setter runs from the constructor.
            ID = ++lastID;
            color = Colors.GetColorByIndex(ID);
        }

        public Item(DataSource2D src) : this()
        {
            Source = src;
        }

        protected DataSource2D Source { get; private set; }

        public int ID { get; private set; }
        public bool Selected { get; set; }
        public bool Focused { get; set; }

        public virtual Color Color
        {
            get => color;
            // The event fires on every assignment, even when the value is unchanged.
            set { color = value; ItemPropertiesChanged?.Invoke(this, new ItemChangedEventArgs()); }
        }

        public virtual bool Visible
        {
            get => visible;
            set { visible = value; ItemPropertiesChanged?.Invoke(this, new ItemChangedEventArgs()); }
        }

        public virtual bool Locked
        {
            get => locked;
            set
            {
                // Compared before the write so that assigning the same value raises no
                // LockedChanged.
                bool changed = locked != value;
                locked = value;
                if (changed) LockedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The frame the item shows; a locked item keeps its own.
        /// </summary>
        public virtual int FrameIndex
        {
            get => frameIndex;
            set => frameIndex = value;
        }

        /// <summary>
        /// Recomputed on each read from Locked; locked items draw dashed.
        /// </summary>
        public DashStyle DashStyle => Locked ? DashStyle.Dash : DashStyle.Solid;

        /// <summary>
        /// The item's parts.
        /// </summary>
        public virtual IEnumerable<Item> Items => Enumerable.Empty<Item>();

        protected void OnItemChanged() => ItemChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// A new item of the same type and state, with a new ID.
        /// </summary>
        public Item Copy()
        {
            // Needs a public parameterless constructor. Source is copied before FromXml because
            // subclasses such as CrosshairItem read Source while rebuilding.
            var copy = (Item)Activator.CreateInstance(GetType());
            copy.Source = Source;
            copy.FromXml(ToXml());
            return copy;
        }

        public override string ToString() => GetType().Name + " " + ID;

        public virtual XElement ToXml()
        {
            return new XElement(GetType().Name,
                new XAttribute("Color", Color.ToArgb()),
                new XAttribute("Visible", Visible),
                new XAttribute("Locked", Locked),
                new XAttribute("FrameIndex", FrameIndex));
        }

        /// <summary>
        /// Values go through the virtual setters, so overrides and change events run. A missing
        /// attribute makes the explicit XAttribute cast throw.
        /// </summary>
        public virtual void FromXml(XElement e)
        {
            Color = Color.FromArgb((int)e.Attribute("Color"));
            Visible = (bool)e.Attribute("Visible");
            Locked = (bool)e.Attribute("Locked");
            FrameIndex = (int)e.Attribute("FrameIndex");
        }
    }

    public class ItemEventArgs : EventArgs
    {
        public Item Item { get; private set; }

        public ItemEventArgs(Item item)
        {
            Item = item;
        }
    }

    /// <summary>
    /// Carries no data; the sender is the changed item.
    /// </summary>
    public class ItemChangedEventArgs : EventArgs
    {
    }
}
