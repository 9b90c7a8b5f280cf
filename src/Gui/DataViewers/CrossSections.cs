/*
 * Plots each cross section drawn on a 2D data source as a ZedGraph curve of interpolated value
 * against distance along the section, and exports the sections to xlsx or text. Every line-like
 * section owns three curves keyed by its ID: the sample line, a ".first.point" marker and a
 * ".points" set for later control points. A crosshair gets these for both its segments. Item list
 * events create, rebuild or remove those curves. ShowValues and lock changes then re-interpolate
 * every section against the view's current frame, or against the item's own frame when it is
 * locked. The curves must exist before UpdateCrossSectionValues writes into them by index.
 */
namespace telmeren.SensorMat.Gui.DataViewers
{
    using ZedGraph;

    using telmeren.Math;
    using telmeren.Math.Geometry.D2;
    using telmeren.Math.Numerics.Interpolation;

    using telmeren.SensorMat.DataSources;

    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Linq;
    using System.Drawing;
    using System.Diagnostics;
    using System.IO;
    using System.Text;

    using Amba.SpreadsheetLight;

    using Point = telmeren.Math.Geometry.D2.Point;
    using LineItem = telmeren.SensorMat.DataSources.LineItem;
    
    public class CrossSections : DataViewerElement2D
    {
        /// <summary>
        /// When true, the Export entry is disabled; the flag is read each time the context menu is
        /// built, so a change applies from the next opening.
        /// </summary>
        public bool Demo 
        { 
            get 
            { 
                return demo; 
            }
            set 
            { 
                demo = value; 
            } 
        }

        /// <summary>
        /// The single plot; curves are looked up by their label string, not kept in fields.
        /// </summary>
        private ZedGraphControl graph;
        /// <summary>
        /// Rebuilt from DataSource.Items on every access, so each loop iterates a fresh list that
        /// later list changes do not alter.
        /// </summary>
        private List<Section> crossSections { get { return DataSource.Items.OfType<Section>().ToList(); } }
        /// <summary>
        /// The source grid whose X and Y arrays feed interp2.
        /// </summary>
        private Data.DataGrid Grid;

        /// <summary>
        /// X-axis limits, written only by UpdateScales.
        /// </summary>
        double xmin;
        double xmax = 0;

        /// <summary>
        /// Subtracted from the control width in OnResize.
        /// </summary>
        private int picWidth = 150;

        /// <summary>
        /// Set by UpdateCrossSectionValues and cleared at the start of ShowValues; it decides
        /// whether ShowValues repaints.
        /// </summary>
        private bool needRefreshing = false;
        private bool demo = false;

        /// <summary>
        /// Appended after every value in text export, so each row ends with a separator.
        /// </summary>
        public string csvSeperator = ";";
        /// <summary>
        /// When true, a successful export hands the file name to Process.Start.
        /// </summary>
        public bool autoOpenExportedFile = false;

        /// <summary>
        /// Builds the interpolator and graph, hooks unit and lock events, and creates the designer
        /// parts, including exportFileDialog. It then plots the items already present and only
        /// afterwards subscribes to add, remove and change events for later ones.
        /// </summary>
        public CrossSections(DataSource2D data)
            : base(data)
        {
            nLogger = NLog.LogManager.GetCurrentClassLogger();

            Grid = data.Grid;

            // Built once from the grid axes; later getValue calls interpolate a frame array at a
            // section point's X and Y.
            this.interp2 = new Interp2(Grid.X, Grid.Y, Grid.X, Grid.Y);

            this.graph = new ZedGraphControl();
            // Lets the view trim ZedGraph's default context menu and add Export each time it
            // opens.
            this.graph.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(graph_ContextMenuBuilder);

            this.graph.GraphPane.Title.Text = "CROSS SECTIONS";
            this.graph.GraphPane.XAxis.Title.Text = "DISTANCE [mm]";
            this.graph.GraphPane.XAxis.IsVisible = true;
            this.graph.GraphPane.YAxis.Title.Text = DataSource.Quantity.ToString();
            this.graph.GraphPane.YAxis.IsVisible = true;
            this.graph.GraphPane.Legend.Position = LegendPos.InsideBotRight;
            this.graph.GraphPane.Legend.IsVisible = false;
            this.graph.BorderStyle = BorderStyle.None;
            this.graph.GraphPane.Border.IsVisible = false;

            this.graph.Dock = DockStyle.Fill;
            // Supplies the tooltip text for a hovered point.
            this.graph.PointValueEvent += new ZedGraphControl.PointValueHandler(graph_PointValueEvent);
            this.Controls.Add(this.graph);

            // Rescales plotted values when the quantity's unit changes.
            this.DataSource.Quantity.UnitChanged += new DataSources.Quantities.Quantity.UnitChanged_Delegate(Quantity_UnitChanged);
            this.DataSource.Items.LockesUpdated += new ItemList.LockesUpdatedEventHandler(Items_LockesUpdated);

            InitializeComponent();

            // AddSection ignores item types it does not handle, but still rescales and repaints
            // once per item.
            foreach (var item in data.Items)
            {
                this.AddSection(item);
                
            }

            data.Items.ItemAdded += new ItemList.ItemAddedEventHandler(lines_CrossSectionItemAdded);
            data.Items.ItemRemoved += new ItemList.ItemRemovedEventHandler(lines_CrossSectionItemRemoved);
            data.Items.ItemChanged += new ItemList.ItemChangedEventHandler(lines_CrossSectionItemChanged);
            data.Items.ItemPropertiesChanged += new ItemList.ItemPropertiesChangedEventHandler(Items_ItemPropertiesChanged);
        }

        /// <summary>
        /// A lock change alters which frame each section reads: locked ones keep their own,
        /// unlocked ones take the view's. So every section is re-interpolated.
        /// </summary>
        private void Items_LockesUpdated(object sender, EventArgs e)
        {
            this.UpdateCrossSections();

            this.Invalidate();
        }

        /// <summary>
        /// Formats the hovered point's Y, narrowed to float, with the quantity's current unit.
        /// </summary>
        private String graph_PointValueEvent(ZedGraphControl sender, GraphPane pane, CurveItem curve, int iPt)
        {
            PointPair thisPointPair = curve[iPt];
            return this.DataSource.Quantity.Unit.ToString((float)thisPointPair.Y, false);
        }

        /// <summary>
        /// Drops print, page setup and copy from ZedGraph's default menu. They are collected first
        /// and removed afterwards, because removing while enumerating menuStrip.Items would break
        /// the enumeration. Then an Export entry is appended.
        /// </summary>
        void graph_ContextMenuBuilder(ZedGraphControl sender, ContextMenuStrip menuStrip, System.Drawing.Point mousePt, ZedGraphControl.ContextMenuObjectState objState)
        {
            List<ToolStripMenuItem> removeItem = new List<ToolStripMenuItem>();

            foreach (ToolStripMenuItem menuItem in menuStrip.Items)
            {
                if ((string)menuItem.Tag == "print")
                {
                    removeItem.Add(menuItem);
                }
                if ((string)menuItem.Tag == "page_setup")
                {
                    removeItem.Add(menuItem);
                }
                if ((string)menuItem.Tag == "copy")
                {
                    removeItem.Add(menuItem);
                }
            }

            foreach (ToolStripMenuItem menuItem in removeItem)
            {
                menuStrip.Items.Remove(menuItem);
            }

            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Name = "export";
            item.Tag = "export";
            item.Text = "Export to ...";
            item.Click += new System.EventHandler(ExportHistory);

            item.Enabled = !this.demo;
            menuStrip.Items.Add(item);
        }

        /// <summary>
        /// Writes every visible section to the chosen file. A name with no extension is treated as
        /// xlsx, and .txt or any other extension as delimited text. It reads the Z values that
        /// UpdateCrossSectionValues stored in the sample points, so the export shows the last
        /// interpolated frame.
        /// </summary>
        protected void ExportHistory(object sender, EventArgs e)
        {
            if (exportFileDialog.ShowDialog() == DialogResult.OK)
            {
                string extension = Path.GetExtension(exportFileDialog.FileName);
                if (string.IsNullOrEmpty(extension)) extension = ".xlsx";
                switch (extension.ToLowerInvariant())
                {
                    case ".xlsx":
                        // Each visible section gets its own block of columns starting at cell_x.
                        // Rows 1 to 3 hold its name, the quantity and the frame index, with LOCKED
                        // in the third column when locked. SetCellValue takes row first, then
                        // column.
                        SLDocument exportDoc = new SLDocument();

                        int cell_x = 1;
                        int cell_y = 1;

                        foreach (Section crossItem in crossSections)
                        {
                            // Skipped sections leave no empty columns, so the next visible one
                            // starts where this one would have.
                            if (!crossItem.Visible) continue;

                            cell_y = 1;
                            exportDoc.SetCellValue(cell_y, cell_x, "Cross Section");
                            exportDoc.SetCellValue(cell_y, cell_x + 1, crossItem.ToString());

                            exportDoc.SetCellValue(++cell_y, cell_x, "Data Source");
                            exportDoc.SetCellValue(cell_y, cell_x + 1, this.DataSource.Quantity.ToString());

                            exportDoc.SetCellValue(++cell_y, cell_x, "FrameIndex");
                            exportDoc.SetCellValue(cell_y, cell_x + 1, crossItem.FrameIndex);
                            if (crossItem.Locked) exportDoc.SetCellValue(cell_y, cell_x + 2, "LOCKED");

                            switch (crossItem)
                            {
                                case LineItem line:

                                    // Row 4 stays empty here so the x/y/z headings land on row 5
                                    // and samples start on row 6, level with the crosshair blocks,
                                    // which put their label on row 4.
                                    cell_y = 3;
                                    cell_y++;
                                    exportDoc.SetCellValue(++cell_y, cell_x, "x[mm]");
                                    exportDoc.SetCellValue(cell_y, cell_x + 1, "y[mm]");
                                    exportDoc.SetCellValue(cell_y, cell_x + 2, "z[mm]");

                                    foreach (var sample in line.SamplePoints)
                                    {
                                        exportDoc.SetCellValue(++cell_y, cell_x, sample.X);
                                        exportDoc.SetCellValue(cell_y, cell_x + 1, sample.Y);
                                        exportDoc.SetCellValue(cell_y, cell_x + 2, sample.Z);
                                    }

                                    // One section takes three columns: the first in A to C, the
                                    // next from D.
                                    cell_x += 3;
                                    break;
                                case LineStripItem linestrip:

                                    cell_y = 3;
                                    cell_y++;
                                    exportDoc.SetCellValue(++cell_y, cell_x, "x[mm]");
                                    exportDoc.SetCellValue(cell_y, cell_x + 1, "y[mm]");
                                    exportDoc.SetCellValue(cell_y, cell_x + 2, "z[mm]");

                                    foreach (var sample in linestrip.SamplePoints)
                                    {
                                        exportDoc.SetCellValue(++cell_y, cell_x, sample.X);
                                        exportDoc.SetCellValue(cell_y, cell_x + 1, sample.Y);
                                        exportDoc.SetCellValue(cell_y, cell_x + 2, sample.Z);
                                    }

                                    cell_x += 3;
                                    break;
                                // A crosshair takes six columns: the vertical Segment2 first, then
                                // the horizontal Segment1. Both halves restart at row 4 so they
                                // sit side by side.
                                case CrosshairItem cross:

                                    cell_y = 3;

                                    exportDoc.SetCellValue(++cell_y, cell_x, "vertical section");

                                    exportDoc.SetCellValue(++cell_y, cell_x, "x[mm]");
                                    exportDoc.SetCellValue(cell_y, cell_x + 1, "y[mm]");
                                    exportDoc.SetCellValue(cell_y, cell_x + 2, "z[mm]");

                                    foreach (var sample in cross.Segment2.SamplePoints)
                                    {
                                        exportDoc.SetCellValue(++cell_y, cell_x, sample.X);
                                        exportDoc.SetCellValue(cell_y, cell_x + 1, sample.Y);
                                        exportDoc.SetCellValue(cell_y, cell_x + 2, sample.Z);
                                    }

                                    cell_x += 3;

                                    cell_y = 3;

                                    exportDoc.SetCellValue(++cell_y, cell_x, "horizontal section");

                                    exportDoc.SetCellValue(++cell_y, cell_x, "x[mm]");
                                    exportDoc.SetCellValue(cell_y, cell_x + 1, "y[mm]");
                                    exportDoc.SetCellValue(cell_y, cell_x + 2, "z[mm]");

                                    foreach (var sample in cross.Segment1.SamplePoints)
                                    {
                                        exportDoc.SetCellValue(++cell_y, cell_x, sample.X);
                                        exportDoc.SetCellValue(cell_y, cell_x + 1, sample.Y);
                                        exportDoc.SetCellValue(cell_y, cell_x + 2, sample.Z);
                                    }


                                    cell_x += 3;
                                    break;
                            }

                        }


                        // On failure the user sees the message, the error is logged, and the
                        // method returns before the file could be opened.
                        try
                        {
                            exportDoc.SaveAs(exportFileDialog.FileName);
                        }
                        catch (Exception e2)
                        {
                            MessageBox.Show(e2.Message, "error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                            nLogger.Error(e2, "could not save file");
                            return;
                        }
                        break;
                    // Each section writes two header lines, then three rows labelled x, y and z.
                    // Each value is followed by csvSeperator and formatted with F0 in the current
                    // culture, so 12.6 becomes 13 and a row reads like "x [mm];0;5;10;".
                    case ".txt":
                    default:
                        // If the file cannot be created, the user sees the message and nothing is
                        // written.
                        StreamWriter txt = null;
                        try
                        {
                            txt = new StreamWriter(exportFileDialog.FileName);
                        }
                        catch (Exception e2)
                        {
                            MessageBox.Show(e2.Message, "error", MessageBoxButtons.OK);
                            return;
                        }
                        foreach (var crossItem in crossSections)
                        {
                            if (!crossItem.Visible) continue;

                            txt.WriteLine("Cross Section - {0} - {1}", crossItem.ToString(),
                                this.DataSource.Quantity.ToString());
                            txt.WriteLine("FrameIndex: {0} [{1}]",
                                crossItem.FrameIndex,
                                crossItem.Locked ? "LOCKED" : "");
                            switch (crossItem)
                            {
                                case LineItem line:
                                    StringBuilder sbx_line = new StringBuilder("x [mm]" + csvSeperator);
                                    StringBuilder sby_line = new StringBuilder("y [mm]" + csvSeperator);
                                    StringBuilder sbz_line = new StringBuilder("z [mm]" + csvSeperator);

                                    foreach (var sample in line.SamplePoints)
                                    {
                                        sbx_line.Append(sample.X.ToString("F0") + csvSeperator);
                                        sby_line.Append(sample.Y.ToString("F0") + csvSeperator);
                                        sbz_line.Append(sample.Z.ToString("F0") + csvSeperator);
                                    }
                                    txt.WriteLine(sbx_line.ToString());
                                    txt.WriteLine(sby_line.ToString());
                                    txt.WriteLine(sbz_line.ToString());
                                    break;
                                case LineStripItem linestrip:
                                    StringBuilder sbx_ls = new StringBuilder("x [mm]" + csvSeperator);
                                    StringBuilder sby_ls = new StringBuilder("y [mm]" + csvSeperator);
                                    StringBuilder sbz_ls = new StringBuilder("z [mm]" + csvSeperator);

                                    foreach (var sample in linestrip.SamplePoints)
                                    {
                                        sbx_ls.Append(sample.X.ToString("F0") + csvSeperator);
                                        sby_ls.Append(sample.Y.ToString("F0") + csvSeperator);
                                        sbz_ls.Append(sample.Z.ToString("F0") + csvSeperator);
                                    }
                                    txt.WriteLine(sbx_ls.ToString());
                                    txt.WriteLine(sby_ls.ToString());
                                    txt.WriteLine(sbz_ls.ToString());
                                    break;
                                case CrosshairItem cross:
                                    txt.WriteLine("vertical section");
                                    // One set of builders serves both segments; they are cleared
                                    // and relabelled before the horizontal part.
                                    StringBuilder sbx = new StringBuilder();
                                    StringBuilder sby = new StringBuilder();
                                    StringBuilder sbz = new StringBuilder();
                                    sbx.Clear(); sby.Clear(); sbz.Clear();
                                    sbx.Append("x [mm]" + csvSeperator);
                                    sby.Append("y [mm]" + csvSeperator);
                                    sbz.Append("z [mm]" + csvSeperator);
                                    foreach (var sample in cross.Segment2.SamplePoints)
                                    {
                                        sbx.Append(sample.X.ToString("F0") + csvSeperator);
                                        sby.Append(sample.Y.ToString("F0") + csvSeperator);
                                        sbz.Append(sample.Z.ToString("F0") + csvSeperator);
                                    }
                                    txt.WriteLine(sbx.ToString());
                                    txt.WriteLine(sby.ToString());
                                    txt.WriteLine(sbz.ToString());

                                    txt.WriteLine("horizontal section");
                                    sbx.Clear(); sby.Clear(); sbz.Clear();
                                    sbx.Append("x [mm]" + csvSeperator);
                                    sby.Append("y [mm]" + csvSeperator);
                                    sbz.Append("z [mm]" + csvSeperator);
                                    foreach (var sample in cross.Segment1.SamplePoints)
                                    {
                                        sbx.Append(sample.X.ToString("F0") + csvSeperator);
                                        sby.Append(sample.Y.ToString("F0") + csvSeperator);
                                        sbz.Append(sample.Z.ToString("F0") + csvSeperator);
                                    }
                                    txt.WriteLine(sbx.ToString());
                                    txt.WriteLine(sby.ToString());
                                    txt.WriteLine(sbz.ToString());
                                    break;
                            }

                        }
                        // Flush and Close run only after every section is written.
                        txt.Flush();
                        txt.Close();
                        break;
                }


                if (this.autoOpenExportedFile) Process.Start(exportFileDialog.FileName);
            }
        }

        /// <summary>
        /// Multiplies every plotted Y by the event's factor so the curves match the new unit
        /// without re-interpolating; a factor of 0.1 turns 250 into 25. The axis title is updated
        /// first, and the axes are recomputed again after scaling.
        /// </summary>
        void Quantity_UnitChanged(object sender, DataSources.Quantities.Quantity.UnitChangedEventArgs e)
        {
            this.graph.GraphPane.YAxis.Title.Text = this.DataSource.Quantity.ToString();
            this.graph.AxisChange();
            this.graph.Refresh();
            double factor = e.Factor;

            foreach (CurveItem curveItem in graph.GraphPane.CurveList)
            {
                for (int i = 0; i < curveItem.Points.Count; i++)
                {
                    curveItem.Points[i].Y *= factor;
                }
            }

            graph.GraphPane.AxisChange();
            graph.Invalidate();
        }

        /// <summary>
        /// Takes the largest final X over all curves, which is the longest section length, and pads
        /// 2% on each side. A longest section of 200 mm gives an axis from -4 to 204, and with no
        /// curves both limits are 0.
        /// </summary>
        private void UpdateScales()
        {
            this.xmax = 0;
            foreach (CurveItem curve in this.graph.GraphPane.CurveList)
            {
                this.xmax = Math.Max(this.xmax, curve.Points[curve.Points.Count - 1].X);
            }

            this.xmin = -this.xmax * 0.02;
            this.xmax = this.xmax * 1.02;

            this.graph.GraphPane.XAxis.Scale.Min = this.xmin;
            this.graph.GraphPane.XAxis.Scale.Max = this.xmax;

            this.graph.GraphPane.AxisChange();
            this.graph.Invalidate();
        }

        /// <summary>
        /// Colour and visibility changes rebuild the item's curves the same way geometry changes
        /// do.
        /// </summary>
        private void Items_ItemPropertiesChanged(object sender, ItemEventArgs e)
        {
            this.UpdateCrossSection(e);
        }

        void lines_CrossSectionItemChanged(object sender, ItemEventArgs e)
        {
            this.UpdateCrossSection(e);
        }

        /// <summary>
        /// Uses the same dispatch as AddSection. Because Add_CrossSectionItem reuses curves found
        /// by label, this refreshes an existing section rather than duplicating it; unlike
        /// AddSection it does not force a Refresh.
        /// </summary>
        private void UpdateCrossSection(ItemEventArgs e)
        {
            var item = e.Item;
            switch (item)
            {
                case LineItem lineItem:
                    this.Add_CrossSectionItem(lineItem);
                    break;
                case LineStripItem linestripItem:
                    this.Add_CrossSectionItem(linestripItem);
                    break;
                case CrosshairItem crosshairItem:
                    this.Add_CrosshairItem(crosshairItem);
                    break;
            }
            UpdateScales();
        }

        /// <summary>
        /// A crosshair owns curves for both segments, so both sets are removed.
        /// </summary>
        void lines_CrossSectionItemRemoved(object sender, ItemEventArgs e)
        {
            var item = e.Item;
            switch (item)
            {
                case LineItem lineItem:
                    Remove_LineItem(lineItem);
                    break;
                case LineStripItem linestripItem:
                    Remove_LineStripItem(linestripItem);
                    break;
                case CrosshairItem crosshairItem:
                    Remove_LineItem(crosshairItem.Segment1);
                    Remove_LineItem(crosshairItem.Segment2);
                    break;
            }
            UpdateScales();
        }

        /// <summary>
        /// Removes the three curves that Add_CrossSectionItem creates for one section, found by the
        /// ID-based labels.
        /// </summary>
        private void Remove_LineItem(LineItem line)
        {
            this.graph.GraphPane.CurveList.Remove(this.graph.GraphPane.CurveList[line.ID.ToString()]);
            this.graph.GraphPane.CurveList.Remove(this.graph.GraphPane.CurveList[line.ID.ToString() + ".first.point"]);
            this.graph.GraphPane.CurveList.Remove(this.graph.GraphPane.CurveList[line.ID.ToString() + ".points"]);
        }

        private void Remove_LineStripItem(LineStripItem line)
        {
            this.graph.GraphPane.CurveList.Remove(this.graph.GraphPane.CurveList[line.ID.ToString()]);
            this.graph.GraphPane.CurveList.Remove(this.graph.GraphPane.CurveList[line.ID.ToString() + ".first.point"]);
            this.graph.GraphPane.CurveList.Remove(this.graph.GraphPane.CurveList[line.ID.ToString() + ".points"]);
        }

        void lines_CrossSectionItemAdded(object sender, ItemEventArgs e)
        {
            this.AddSection(e.Item);
        }

        /// <summary>
        /// Refresh repaints immediately, so a newly drawn section appears without waiting for the
        /// next frame.
        /// </summary>
        private void AddSection(Item item)
        {
            switch (item)
            {
                case LineItem lineItem:
                    this.Add_CrossSectionItem(lineItem);
                    break;
                case LineStripItem linestripItem:
                    this.Add_CrossSectionItem(linestripItem);
                    break;
                case CrosshairItem crosshairItem:
                    this.Add_CrosshairItem(crosshairItem);
                    break;
            }
            UpdateScales();
            this.Refresh();
        }

        void Add_LineStripItem(LineStripItem item)
        {
            var curve = new ZedGraph.LineItem(item.ID.ToString());
            curve.Color = item.Color;
            curve.Symbol = new Symbol(SymbolType.None, curve.Color);
            curve.Line.Width = 2;
            if (item.DashStyle == System.Drawing.Drawing2D.DashStyle.Dash)
            {
                curve.Line.Style = System.Drawing.Drawing2D.DashStyle.Custom;
                curve.Line.DashOn = 2;
                curve.Line.DashOff = 4;
            }

            double xdistance = 0;
            Point lastPoint = new Point(0, 0);

            foreach (var item_point in item.SamplePoints)
            {
                Point curPoint = new Point(item_point.X, item_point.Y);
                xdistance = lastPoint.DistanceTo(curPoint);
                curve.AddPoint(xdistance, 0);
                lastPoint = curPoint;
            }

            this.graph.GraphPane.CurveList.Add(curve);

            // add first point tracker
            ZedGraph.LineItem line = new ZedGraph.LineItem(item.ID.ToString() + ".first.point");
            line.Color = item.Color;
            line.Symbol = new Symbol(SymbolType.Circle, curve.Color);
            line.Line.IsVisible = false;
            line.Label.IsVisible = false;
            line.AddPoint(0, 0);
            this.graph.GraphPane.CurveList.Add(line);

            // add control points
            line = new ZedGraph.LineItem(item.ID.ToString() + ".points");
            line.Color = item.Color;
            line.Symbol = new Symbol(SymbolType.Circle, curve.Color);
            line.Symbol.Fill = new Fill(new SolidBrush(curve.Color));
            line.Line.IsVisible = false;
            line.Label.IsVisible = false;

            lastPoint = new Point(0, 0);
            for (int i = 1; i < item.SamplePoints.Length; i++)
            {
                var item_point = item.SamplePoints[i];
                Point curPoint = new Point(item_point.X, item_point.Y);
                xdistance = lastPoint.DistanceTo(curPoint);
                curve.AddPoint(xdistance, 0);
                lastPoint = curPoint;
            }

            this.graph.GraphPane.CurveList.Add(line);

            this.UpdateCrossSectionValues(item);
        }

        /// <summary>
        /// Finds the section's three curves by label, or creates them, then rebuilds their X
        /// positions. The main curve's X is the running path length along the sample points,
        /// starting at 0: samples (0,0), (3,4), (6,8) give X 0, 5 and 10. Y is left at 0 for
        /// UpdateCrossSectionValues to fill, which it does at the end.
        /// </summary>
        void Add_CrossSectionItem(CrossSectionItem item)
        {
            var curve = (ZedGraph.LineItem)this.graph.GraphPane.CurveList[item.ID.ToString()];
            // A new curve gets its colour, width and dash style. A reused one only has its colour
            // updated and its points cleared before they are re-added.
            if (curve == null)
            {
                curve = new ZedGraph.LineItem(item.ID.ToString());
                curve.Color = item.Color;
                curve.Symbol = new Symbol(SymbolType.None, curve.Color);
                curve.Line.Width = 2;
                if (item.DashStyle == System.Drawing.Drawing2D.DashStyle.Dash)
                {
                    curve.Line.Style = System.Drawing.Drawing2D.DashStyle.Custom;
                    curve.Line.DashOn = 2;
                    curve.Line.DashOff = 4;
                }

                this.graph.GraphPane.CurveList.Add(curve);
            }
            else
            {
                curve.Color = item.Color;
                curve.Clear();
            }

            curve.IsVisible = item.Visible;

            double xdistance = 0;
            // Starting from the first sample makes its own distance 0, so the curve begins at X 0.
            Point lastPoint = new Point(item.SamplePoints[0].X, item.SamplePoints[0].Y);

            foreach (var item_point in item.SamplePoints)
            {
                Point curPoint = new Point(item_point.X, item_point.Y);
                xdistance += lastPoint.DistanceTo(curPoint);
                curve.AddPoint(xdistance, 0);
                lastPoint = curPoint;
            }

            // add first point tracker
            ZedGraph.LineItem line = (ZedGraph.LineItem)this.graph.GraphPane.CurveList[item.ID.ToString() + ".first.point"];
            if (line == null)
            {
                line = new ZedGraph.LineItem(item.ID.ToString() + ".first.point");
                line.Color = item.Color;
                line.Symbol = new Symbol(SymbolType.Circle, curve.Color);
                line.Line.IsVisible = false;
                line.Label.IsVisible = false;
                line.AddPoint(0, 0);
                this.graph.GraphPane.CurveList.Add(line);
            }
            else
            {
                line.Color = item.Color;
            }

            line.IsVisible = item.Visible;

            // add control points
            line = (ZedGraph.LineItem)this.graph.GraphPane.CurveList[item.ID.ToString() + ".points"];
            if (line == null)
            {
                line = new ZedGraph.LineItem(item.ID.ToString() + ".points");
                line.Color = item.Color;
                line.Symbol = new Symbol(SymbolType.Circle, curve.Color);
                line.Symbol.Fill = new Fill(new SolidBrush(item.Color));
                line.Line.IsVisible = false;
                line.Label.IsVisible = false;
                this.graph.GraphPane.CurveList.Add(line);
            }
            else
            {
                line.Color = item.Color;
                line.Symbol.Fill = new Fill(item.Color);
                line.Clear();
            }
            line.IsVisible = item.Visible;

            lastPoint = new Point(item.ControlPoints[0].X, item.ControlPoints[0].Y);
            xdistance = 0;

            for (int i = 1; i < item.ControlPoints.Length; i++)
            {
                var item_point = item.ControlPoints[i];
                Point curPoint = new Point(item_point.X, item_point.Y);
                xdistance += lastPoint.DistanceTo(curPoint);
                line.AddPoint(xdistance, 0);
                lastPoint = curPoint;
            }

            this.UpdateCrossSectionValues(item);
        }

        /// <summary>
        /// An unlocked crosshair first takes the view's frame; the overridden setter passes it to
        /// both segments before each is plotted.
        /// </summary>
        void Add_CrosshairItem(CrosshairItem item)
        {
            if (!item.Locked)
            {
                item.FrameIndex = this.FrameIndex;
            }
            Add_CrossSectionItem(item.Segment1);
            Add_CrossSectionItem(item.Segment2);
        }

        /// <summary>
        /// Brings every unlocked section to the view's frame, re-interpolates all sections and then
        /// rescales the X axis.
        /// </summary>
        public void UpdateCrossSections()
        {
            foreach (var item in this.crossSections)
            {
                if (!item.Locked)
                {
                    item.FrameIndex = this.FrameIndex;
                }

                switch (item)
                {
                    case LineItem lineItem:
                        this.UpdateCrossSectionValues(lineItem);
                        break;
                    case LineStripItem linestripItem:
                        this.UpdateCrossSectionValues(linestripItem);
                        break;
                    case CrosshairItem crosshairItem:
                        if (!crosshairItem.Locked)
                            crosshairItem.FrameIndex = this.FrameIndex;
                        this.UpdateCrossSectionValues(crosshairItem.Segment1);
                        this.UpdateCrossSectionValues(crosshairItem.Segment2);
                        break;
                }
            }

            this.UpdateScales();
        }
        
        /// <summary>
        /// A locked section reads the stored frame it was locked on from the data source. An
        /// unlocked one is set to the view's frame and uses the values currently shown.
        /// needRefreshing is set in both cases.
        /// </summary>
        public void UpdateCrossSectionValues(CrossSectionItem item)
        {
            if(item.Locked)
            {
                this.UpdateCrossSectionValues(item, this.DataSource.GetData(item.FrameIndex));
            }
            else 
            { 
                item.FrameIndex = this.FrameIndex;         
                this.UpdateCrossSectionValues(item, this.CurrentValues);
            }

            needRefreshing = true;
        }

        /// <summary>
        /// Writes the interpolated value into each sample point's Z, where the export reads it, and
        /// into the main curve's Y at the same index. This relies on Add_CrossSectionItem having
        /// built one curve point per sample. With null data nothing changes.
        /// </summary>
        public void UpdateCrossSectionValues(CrossSectionItem item, double[,] data)
        {
            if (data == null) return;

            double z;

            CurveItem curve = this.graph.GraphPane.CurveList[item.ID.ToString()];
            int idx = 0;

            foreach (var ppoint in item.SamplePoints)
            {
                ppoint.Z = interp2.getValue(data, ppoint.X, ppoint.Y);
                curve.Points[idx++].Y = ppoint.Z;
            }

            CurveItem first = this.graph.GraphPane.CurveList[item.ID.ToString() + ".first.point"];
            var p3 = item.ControlPoints[0];

            z = interp2.getValue(data, p3.X, p3.Y);

            first.Points[0].Y = z;

            CurveItem cpoints = this.graph.GraphPane.CurveList[item.ID.ToString() + ".points"];

            // Control point i goes to index i - 1, because the ".points" curve starts at the
            // second control point.
            for (int i = 1; i < item.ControlPoints.Length; i++)
            {
                p3 = item.ControlPoints[i];
                z = interp2.getValue(data, p3.X, p3.Y);
                cpoints.Points[i - 1].Y = z;
            }
        }

        /// <summary>
        /// Example: a control 410 wide gives the graph 410 - 150 - 6 = 254.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (this.graph != null)
            {
                this.graph.Width = this.Width - this.picWidth - 6;
                this.graph.Height = this.Height;
            }
        }

        public override void ShowValues(int frameIndex, DateTime time, double[,] data)
        {
            // A frame from another thread is shown on the view's own thread, where the graph paints.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => ShowValues(frameIndex, time, data)));
                return;
            }
            // Cleared so that only updates from this call decide the repaint. UpdateCrossSections
            // reads FrameIndex and CurrentValues, so it runs after base.ShowValues.
            this.needRefreshing = false;
            base.ShowValues(frameIndex, time, data);

            this.UpdateCrossSections();

            // This line is reached only on the control's own thread, where Invoke runs the repaint
            // directly.
            if (needRefreshing) this.Invoke(new MethodInvoker(() => { 
                Refresh(); 
            }));
        }

        private System.ComponentModel.IContainer components;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem AutoScaleToolStripMenuItem;
        private Interp2 interp2;
        /// <summary>
        /// AddExtension is false, so a name typed without an extension stays that way and
        /// ExportHistory treats it as xlsx.
        /// </summary>
        private SaveFileDialog exportFileDialog;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AutoScaleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnWindowState
            // 
            this.btnWindowState.Location = new System.Drawing.Point(391, 3);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AutoScaleToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(131, 26);
            // 
            // AutoScaleToolStripMenuItem
            // 
            this.AutoScaleToolStripMenuItem.Name = "AutoScaleToolStripMenuItem";
            this.AutoScaleToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
            this.AutoScaleToolStripMenuItem.Text = "Auto Scale";
            this.AutoScaleToolStripMenuItem.CheckedChanged += new System.EventHandler(this.AutoScaleToolStripMenuItem_CheckedChanged);
            this.AutoScaleToolStripMenuItem.Click += new System.EventHandler(this.AutoScaleToolStripMenuItem_Click);
            // 
            // exportFileDialog
            // 
            this.exportFileDialog.AddExtension = false;
            this.exportFileDialog.Filter = "All Export Files (*.txt *.xlsx)|*.txt;*.xlsx|Comma Seperated File (*.txt)|*.txt|" +
    "MS Excel (*.xlxs)|*.xlsx";
            // 
            // CrossSections
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "CrossSections";
            this.Size = new System.Drawing.Size(410, 234);
            this.Controls.SetChildIndex(this.btnWindowState, 0);
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Toggling Checked raises CheckedChanged, which copies the state into YAxisAutoScale.
        /// </summary>
        private void AutoScaleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.AutoScaleToolStripMenuItem.Checked = !this.AutoScaleToolStripMenuItem.Checked;
        }
        /// <summary>
        /// Mirrors the Auto Scale menu check.
        /// </summary>
        public bool YAxisAutoScale = false;
        private void AutoScaleToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            this.YAxisAutoScale = this.AutoScaleToolStripMenuItem.Checked;
        }

        /// <summary>
        /// Keeps the Y axis range equal to the colour scale's range. The non-short-circuit |
        /// evaluates both comparisons, and if either bound differs both are reset. The graph is
        /// repainted either way.
        /// </summary>
        internal override void ColorScale_Changed(object sender, EventArgs e)
        {

            if ((graph.GraphPane.YAxis.Scale.Max != ColorScale.MaxValue) |
                (graph.GraphPane.YAxis.Scale.Min != ColorScale.MinValue))
            {
                graph.GraphPane.YAxis.Scale.Max = ColorScale.MaxValue;
                graph.GraphPane.YAxis.Scale.Min = ColorScale.MinValue;
            }
            graph.Invalidate();
        }
    }
}
