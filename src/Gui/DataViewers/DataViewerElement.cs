/*
 * A user control that records which frame it shows and has a small button that switches between
 * filling its parent and going back to its earlier place. In the normal state, a click saves the
 * dock style, bounds and child index, then undocks the control and covers the parent's client
 * area. A second click puts those three values back. Both ShowValues overloads end in the virtual
 * frame overload, which subclasses override to draw.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using telmeren.Drawing;
using telmeren.SensorMat.Data;
using telmeren.SensorMat.DataSources;

namespace telmeren.SensorMat.Gui.DataViewers
{
    /// <summary>
    /// A view of a data source's frames. Its button at the top right maximises it in its parent
    /// and restores it.
    /// </summary>
    public class DataViewerElement : UserControl
    {
        protected NLog.Logger nLogger = NLog.LogManager.GetCurrentClassLogger();
        protected Button btnWindowState;

        private WindowStates windowState = WindowStates.Normal;
        private DockStyle normalDock;
        private Rectangle normalBounds;
        private int normalIndex;

        public DataViewerElement()
        {
            // A 16-pixel square button whose text shows what the next click does: plus maximises
            // and minus restores.
            btnWindowState = new Button { Size = new Size(16, 16), Text = "+", Font = new Font(Font.FontFamily, 6), Name = "btnWindowState" };
            btnWindowState.Click += BtnWindowState_Click;
            Controls.Add(btnWindowState);
        }

        public DataViewerElement(DataSource data) : this()
        {
            DataSource = data;
            // Only a source that has a colour scale is subscribed; ColorScale_Changed is empty
            // here, so any reaction comes from overrides.
            if (ColorScale != null)
                ColorScale.Changed += ColorScale_Changed;
        }

        public DataSource DataSource { get; private set; }

        /// <summary>
        /// The index of the frame shown.
        /// </summary>
        public int FrameIndex { get; private set; }

        public ColorScale ColorScale => DataSource?.ColorScale;

        internal virtual void ColorScale_Changed(object sender, EventArgs e)
        {
        }

        public virtual void ShowValues(DataFrameProcessed frame)
        {
            FrameIndex = frame.FrameIndex;
        }

        /// <summary>
        /// Shows the 2D values of a frame.
        /// </summary>
        public virtual void ShowValues(int frameIndex, DateTime time, double[,] data)
        {
            // Wrapping the array in a frame sends it through the virtual overload, so an override
            // of that overload sees both kinds of call.
            ShowValues(new DataSource2D.DataFrame(time, frameIndex) { Values = data });
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Keeps the button 3 pixels from the right edge after every resize.
            btnWindowState.Left = ClientSize.Width - btnWindowState.Width - 3;
        }

        private void BtnWindowState_Click(object sender, EventArgs e)
        {
            if (windowState == WindowStates.Normal)
            {
                normalDock = Dock;
                normalBounds = Bounds;
                // The index is saved because BringToFront moves the control within the parent's
                // collection, and docking layout depends on that order.
                normalIndex = Parent.Controls.GetChildIndex(this);
                Dock = DockStyle.None;
                // Dock is cleared first because layout sets a docked control's bounds. The new
                // bounds are the parent's client area at the time of the click and don't follow
                // later resizes of the parent.
                Bounds = Parent.ClientRectangle;
                BringToFront();
                windowState = WindowStates.Maximized;
                btnWindowState.Text = "-";
            }
            else
            {
                // The index is restored before Dock so that the parent lays out the docked
                // controls in their earlier order.
                Parent.Controls.SetChildIndex(this, normalIndex);
                Dock = normalDock;
                Bounds = normalBounds;
                windowState = WindowStates.Normal;
                btnWindowState.Text = "+";
            }
        }
    }
}
