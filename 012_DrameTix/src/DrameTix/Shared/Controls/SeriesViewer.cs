/*
 * Shows an IDataSeries in a virtual-mode details list whose rows are built on demand, with one
 * column per property of the first item that is marked with ViewAttribute. Setting DataSeries
 * clears the cached last row, and Series_Changed rebuilds the columns and the ColumnFormatter
 * list. RetrieveVirtualItem then fills each requested row through those formatters in column
 * order. The context menu and double-click let the user edit, delete or jump to an item; each
 * action writes to the series and then resizes or redraws the list.
 */
namespace DrameTix.Shared.Controls
{
    using SeriesFormatting;
    using DrameTix.Data;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using IDataObject = DrameTix.Data.IDataObject;

    public class SeriesViewer : UserControl
    {
        private IDataSeries dataSeries = null;
        /// <summary>
        /// One ColumnFormatter per column after "#" and "DateTime", in the same order, so formatter
        /// i fills sub-item i + 2; it is rebuilt only when the new series has items.
        /// </summary>
        private ArrayList dataSeriesInfo;
        /// <summary>
        /// Holds the object for the final row, which RetrieveVirtualItem fetches once; it is set to
        /// null whenever the series is replaced or its last item is removed or edited, so the next
        /// request reloads it.
        /// </summary>
        private IDataObject lastDataObject = null;
        /// <summary>
        /// The numeric format string given to columns whose property carries PriceViewAttribute;
        /// null leaves those values to plain ToString.
        /// </summary>
        private string priceDisplay;
        private ListView vwDataSeries;
        private System.Windows.Forms.ContextMenu vwDataSeriesContextMenu;
        private ImageMenuItem vwDataSeriesContextMenuDelete;
        private ImageList vwDataSeriesImageList;
        private ImageMenuItem vwDataSeriesItemContextMenuSep1;
        private ImageMenuItem vwDataSeriesItemContextMenuSep2;
        private ImageMenuItem vwDataSeriesItemContextMenuSep3;
        private ImageMenuItem vwDataSeriesItemItemContextMenuProperties;
        private IContainer components;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SeriesViewer()
        {
            this.InitializeComponent();
            this.priceDisplay = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(SeriesViewer));

            this.vwDataSeries = new System.Windows.Forms.ListView();
            this.vwDataSeriesContextMenu = new System.Windows.Forms.ContextMenu();
            this.vwDataSeriesImageList   = new  System.Windows.Forms.ImageList(this.components);

            this.vwDataSeriesItemItemContextMenuProperties = new ImageMenuItem();
            this.vwDataSeriesItemContextMenuSep1           = new ImageMenuItem();
            this.vwDataSeriesItemContextMenuSep2           = new ImageMenuItem();
            this.vwDataSeriesItemContextMenuSep3           = new ImageMenuItem();
            this.vwDataSeriesContextMenuDelete             = new ImageMenuItem();

            this.SuspendLayout();

            //this.vwDataSeries
            this.vwDataSeries.BorderStyle       = System.Windows.Forms.BorderStyle.None;
            this.vwDataSeries.ContextMenu      = this.vwDataSeriesContextMenu;
            this.vwDataSeries.Dock              = System.Windows.Forms.DockStyle.Fill;
            this.vwDataSeries.FullRowSelect     = true;
            this.vwDataSeries.GridLines         = true;
            this.vwDataSeries.HeaderStyle       = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.vwDataSeries.HideSelection     = false;
            this.vwDataSeries.Location          = new System.Drawing.Point(0, 0);
            this.vwDataSeries.MultiSelect       = false;
            this.vwDataSeries.Name              = "vwDataSeries";
            this.vwDataSeries.ShowGroups        = false;
            this.vwDataSeries.Size              = new System.Drawing.Size(328, 235);
            this.vwDataSeries.TabIndex          = 1;
            this.vwDataSeries.UseCompatibleStateImageBehavior = false;
            this.vwDataSeries.View              = System.Windows.Forms.View.Details;
            this.vwDataSeries.VirtualMode       = true;

            this.vwDataSeries.DoubleClick             += new EventHandler(this.vwDataSeries_DoubleClick);
            this.vwDataSeries.RetrieveVirtualItem     += new RetrieveVirtualItemEventHandler(this.vwDataSeries_RetrieveVirtualItem);

            this.vwDataSeriesContextMenu.MenuItems.AddRange(new MenuItem[] { this.vwDataSeriesItemItemContextMenuProperties,
                                                                             this.vwDataSeriesItemContextMenuSep1,
                                                                             this.vwDataSeriesItemContextMenuSep2,
                                                                             this.vwDataSeriesItemContextMenuSep3,
                                                                             this.vwDataSeriesContextMenuDelete });

            this.vwDataSeriesContextMenu.Popup += new EventHandler(this.vwDataSeriesContextMenu_Popup);
            
            //this.vwDataSeriesImageList
            this.vwDataSeriesImageList.ImageStream        = (ImageListStreamer)manager.GetObject("vwDataSeriesImageList.ImageStream");
            this.vwDataSeriesImageList.TransparentColor   = System.Drawing.Color.Transparent;
            this.vwDataSeriesImageList.Images.SetKeyName(0, "");
            this.vwDataSeriesImageList.Images.SetKeyName(1, "");
            
            //this.vwDataSeriesItemItemContextMenuProperties
            this.vwDataSeriesItemItemContextMenuProperties.ImageIndex   = 1;
            this.vwDataSeriesItemItemContextMenuProperties.ImageList    = this.vwDataSeriesImageList;
            this.vwDataSeriesItemItemContextMenuProperties.Index        = 0;
            this.vwDataSeriesItemItemContextMenuProperties.OwnerDraw    = true;
            this.vwDataSeriesItemItemContextMenuProperties.Text         = "Properties";
            this.vwDataSeriesItemItemContextMenuProperties.Click       += new EventHandler(this.vwDataSeriesItemContextProperties_Click);

            //this.vwDataSeriesItemContextMenuSep1
            this.vwDataSeriesItemContextMenuSep1.ImageList   = null;
            this.vwDataSeriesItemContextMenuSep1.Index       = 1;
            this.vwDataSeriesItemContextMenuSep1.OwnerDraw   = true;
            this.vwDataSeriesItemContextMenuSep1.Text        = "-";

            //this.vwDataSeriesItemContextMenuSep2
            this.vwDataSeriesItemContextMenuSep2.ImageList   = null;
            this.vwDataSeriesItemContextMenuSep2.Index       = 2;
            this.vwDataSeriesItemContextMenuSep2.OwnerDraw   = true;
            this.vwDataSeriesItemContextMenuSep2.Text        = "Goto...";
            this.vwDataSeriesItemContextMenuSep2.Click      += new EventHandler(this.vwDataSeriesContextMenuGoto_Click);

            //this.vwDataSeriesItemContextMenuSep3
            this.vwDataSeriesItemContextMenuSep3.ImageList   = null;
            this.vwDataSeriesItemContextMenuSep3.Index       = 3;
            this.vwDataSeriesItemContextMenuSep3.OwnerDraw   = true;
            this.vwDataSeriesItemContextMenuSep3.Text        = "-";
            
            //this.vwDataSeriesContextMenuDelete
            this.vwDataSeriesContextMenuDelete.ImageIndex = 0;
            this.vwDataSeriesContextMenuDelete.ImageList = this.vwDataSeriesImageList;
            this.vwDataSeriesContextMenuDelete.Index = 4;
            this.vwDataSeriesContextMenuDelete.OwnerDraw = true;
            this.vwDataSeriesContextMenuDelete.Text = "Delete";
            this.vwDataSeriesContextMenuDelete.Click += new EventHandler(this.vwDataSeriesContextMenuDelete_Click);

            this.Controls.Add(this.vwDataSeries);
            this.Name = "SeriesViewer_Data";
            this.Size = new System.Drawing.Size(328, 235);
            this.ResumeLayout(false);
        }

        private void vwDataSeriesContextMenu_Popup(object sender, EventArgs e)
        {
            // Properties and Delete both read SelectedIndices[0], so they are enabled only when
            // exactly one row is selected; Goto stays enabled and handles an empty series itself.
            if (this.vwDataSeries.SelectedIndices.Count == 1)
            {
                this.vwDataSeriesItemItemContextMenuProperties.Enabled = true;
                this.vwDataSeriesContextMenuDelete.Enabled             = true;
            }
            else
            {
                this.vwDataSeriesItemItemContextMenuProperties.Enabled = false;
                this.vwDataSeriesContextMenuDelete.Enabled             = false;
            }
        }

        private void vwDataSeriesItemContextProperties_Click(object sender, EventArgs e)
        {
            this.EditDataItem();
        }

        private void vwDataSeriesContextMenuGoto_Click(object sender, EventArgs e)
        {
            if ((this.dataSeries == null) || (this.dataSeries.Count == 0))
            {
                MessageBox.Show(this, "Series is empty", "", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
            else
            {
                GotoForm form = new GotoForm();
                form.SetRange(this.dataSeries.FirstDateTime, this.dataSeries.LastDateTime, this.dataSeries.Count);
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        base.Cursor = Cursors.WaitCursor;
                        // The dialog may return either a row number or a date; a date is mapped
                        // through IndexOf with CLOSEST_LEFT, and -1 from either path leaves the
                        // selection unchanged.
                        int index = -1;
                        if (form.GetSelectedValue() is int)
                        {
                            index = (int)form.GetSelectedValue();
                        }
                        if (form.GetSelectedValue() is DateTime)
                        {
                            index = this.dataSeries.IndexOf((DateTime)form.GetSelectedValue(), SearchOption.CLOSEST_LEFT);

                        }
                        if (index != -1)
                        {
                            // The row is scrolled into view first and then selected; with
                            // HideSelection off, the highlight shows even without focus.
                            this.vwDataSeries.EnsureVisible(index);
                            this.vwDataSeries.Items[index].Selected = true;
                        }
                        base.Cursor = Cursors.Default;
                    }
                    catch (Exception exception)
                    {
                        // The cursor is reset here as well, because an exception skips the reset
                        // in the try block.
                        base.Cursor = Cursors.Default;
                        if (Trace.IsLevelEnabled(TraceLevel.Error))
                        {
                            Trace.WriteLine(exception.ToString());
                        }
                        MessageBox.Show(this, "Can't go to", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                form.Dispose();
            }
        }

        private void vwDataSeriesContextMenuDelete_Click(object sender, EventArgs e)
        {
            // Reads the single selected row, since the popup enables Delete only when exactly one
            // row is selected.
            int index = this.vwDataSeries.SelectedIndices[0];
            DialogResult result = MessageBox.Show("Do you really want to delete selected data item ?", "DrameTix Designer", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                this.dataSeries.RemoveAt(index);
                // After removal, index equals Count only when the deleted item was the last one;
                // removing row 9 of 10 leaves Count at 9. The cached last object is then stale and
                // is cleared.
                if (index == this.dataSeries.Count)
                {
                    this.lastDataObject = null;
                }
                this.vwDataSeries.VirtualListSize = this.dataSeries.Count;
            }
        }

        private void Series_Changed()
        {
            // Size and columns are reset first, so a null or empty series leaves an empty list
            // with no columns.
            this.vwDataSeries.VirtualListSize = 0;
            this.vwDataSeries.Columns.Clear();
            if ((this.dataSeries != null) && (this.dataSeries.Count > 0))
            {
                this.vwDataSeries.VirtualListSize = this.dataSeries.Count;
                this.vwDataSeries.Columns.Add("#", 30, HorizontalAlignment.Left);
                this.vwDataSeries.Columns.Add("DateTime", 130, HorizontalAlignment.Left);
                this.dataSeriesInfo = new ArrayList();
                // Columns come from the runtime type of the first item only; a property qualifies
                // if GetCustomAttributes finds a ViewAttribute on it.
                foreach (PropertyInfo info in this.dataSeries[0].GetType().GetProperties())
                {
                    object[] customAttributes = info.GetCustomAttributes(typeof(ViewAttribute), true);
                    if (customAttributes.Length > 0)
                    {
                        ViewAttribute attribute = customAttributes[0] as ViewAttribute;
                        string name = info.Name;
                        // Only price columns get the PriceDisplay format, and it is captured here,
                        // so changing PriceDisplay later has no effect until DataSeries is set
                        // again.
                        string format = (attribute is PriceViewAttribute) ? this.priceDisplay : null;
                        // 0x4b gives a right-aligned column 75 pixels wide.
                        this.vwDataSeries.Columns.Add(name, 0x4b, HorizontalAlignment.Right);
                        this.dataSeriesInfo.Add(new ColumnFormatter(format, info));
                    }
                }
            }
        }

        private void vwDataSeries_DoubleClick(object sender, EventArgs e)
        {
            this.EditDataItem();
        }

        private void vwDataSeries_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // One string slot per column: the index, the date, then one per formatter, so two
            // viewed properties give four sub-items.
            ListViewItem item = new ListViewItem(new string[this.dataSeriesInfo.Count + 2]);
            item.SubItems[0].Text = e.ItemIndex.ToString();
            try
            {
                IDataObject obj2 = null;
                // The last row is served from lastDataObject, so it is read from the series only
                // once until the cache is cleared.
                if (e.ItemIndex == (this.vwDataSeries.VirtualListSize - 1))
                {
                    if (this.lastDataObject == null)
                    {
                        this.lastDataObject = this.dataSeries[e.ItemIndex] as IDataObject;
                    }
                    obj2 = this.lastDataObject;
                }
                else
                {
                    obj2 = this.dataSeries[e.ItemIndex] as IDataObject;
                }
                item.SubItems[1].Text = obj2.DateTime.ToString();
                for (int i = 0; i < this.dataSeriesInfo.Count; i++)
                {
                    item.SubItems[i + 2].Text = (this.dataSeriesInfo[i] as ColumnFormatter).FormatValue(obj2);
                }
            }
            catch (Exception)
            {
                // If reading the series or a formatter throws, the row still appears with its
                // index, and every formatted column shows "?".
                for (int j = 0; j < this.dataSeriesInfo.Count; j++)
                {
                    item.SubItems[j + 2].Text = "?";
                }
            }
            e.Item = item;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EditDataItem()
        {
            // Uses the single selected row; this is reached from Properties, which is enabled only
            // in that case, or from a double-click.
            int index = this.vwDataSeries.SelectedIndices[0];
            IDataObject obj2 = this.dataSeries[index] as IDataObject;
            EditObjectForm form = new EditObjectForm();
            form.SetDataObject(obj2, index);
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                // The object given to the form is written back at its index; if it is the last
                // row, the cache is cleared so the list reloads it.
                this.dataSeries.Update(index, obj2);
                if (index == (this.dataSeries.Count - 1))
                {
                    this.lastDataObject = null;
                }
                this.vwDataSeries.RedrawItems(index, index, false);
            }
            form.Dispose();
        }

        public IDataSeries DataSeries
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.dataSeries;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.dataSeries = value;
                this.lastDataObject = null;
                this.Series_Changed();
            }
        }

        public string PriceDisplay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.priceDisplay;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.priceDisplay = value;
            }
        }
    }

}
