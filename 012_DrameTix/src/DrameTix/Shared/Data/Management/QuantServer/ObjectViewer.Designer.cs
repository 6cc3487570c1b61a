using System.Drawing;
using System.Windows.Forms;

using DrameTix.File;
using DrameTix.Shared.Controls;

namespace DrameTix.Shared.Data.Management.QuantServer
{
  public class ObjectViewer : Form
  {
    private SeriesViewer seriesViewer;
    private Panel panel2;
    private Panel panel3;
    private Button btClose;
    private System.ComponentModel.Container components;

    public ObjectViewer(FileSeries series)
    {
      this.InitializeComponent();
      this.seriesViewer.DataSeries = series;
      this.Text = series.Name;
    }

    #region Windows Form Designer generated code

    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.seriesViewer = new SeriesViewer();
      this.panel2 = new Panel();
      this.panel3 = new Panel();
      this.btClose = new Button();
      this.panel2.SuspendLayout();
      this.panel3.SuspendLayout();
      this.SuspendLayout();
      this.seriesViewer.DataSeries = null;
      this.seriesViewer.Dock = DockStyle.Fill;
      this.seriesViewer.Location = new Point(0, 0);
      this.seriesViewer.Name = "seriesViewer";
      this.seriesViewer.PriceDisplay = null;
      this.seriesViewer.Size = new Size(600, 492);
      this.seriesViewer.TabIndex = 0;
      this.panel2.Controls.Add((Control) this.panel3);
      this.panel2.Dock = DockStyle.Bottom;
      this.panel2.Location = new Point(0, 492);
      this.panel2.Name = "panel2";
      this.panel2.Size = new Size(600, 28);
      this.panel2.TabIndex = 1;
      this.panel3.Controls.Add((Control)this.btClose);
      this.panel3.Dock = DockStyle.Right;
      this.panel3.Location = new Point(480, 0);
      this.panel3.Name = "panel3";
      this.panel3.Size = new Size(120, 28);
      this.panel3.TabIndex = 0;
      this.btClose.DialogResult = DialogResult.Cancel;
      this.btClose.Location = new Point(48, 4);
      this.btClose.Name = "btClose";
      this.btClose.Size = new Size(56, 20);
      this.btClose.TabIndex = 0;
      this.btClose.Text = "&Close";
      this.AutoScaleBaseSize = new Size(5, 13);
      this.CancelButton = (IButtonControl) this.btClose;
      this.ClientSize = new Size(600, 520);
      this.Controls.Add((Control) this.seriesViewer);
      this.Controls.Add((Control) this.panel2);
      this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ObjectViewer";
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterParent;
      this.panel2.ResumeLayout(false);
      this.panel3.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion
  }
}
