using System;
using System.Drawing;
using System.Windows.Forms;

namespace DrameTix.Shared.Data.Management.QuantServer
{
  public class NewSeriesDialog : Form
  {
    private Label label1;
    private TextBox tbSeriesName;
    private Button btOK;
    private Button button2;
    private Label label2;
    private TextBox tbDescription;
    private System.ComponentModel.Container components;

    public NewSeriesDialog(string filename)
    {
      this.InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.label1 = new Label();
      this.tbSeriesName = new TextBox();
      this.btOK = new Button();
      this.button2 = new Button();
      this.label2 = new Label();
      this.tbDescription = new TextBox();
      this.SuspendLayout();
      this.label1.Location = new Point(8, 16);
      this.label1.Name = "label1";
      this.label1.Size = new Size(72, 16);
      this.label1.TabIndex = 2;
      this.label1.Text = "Series:";
      this.label1.TextAlign = ContentAlignment.MiddleLeft;
      this.tbSeriesName.Location = new Point(88, 16);
      this.tbSeriesName.Name = "tbSeriesName";
      this.tbSeriesName.Size = new Size(184, 20);
      this.tbSeriesName.TabIndex = 0;
      this.tbSeriesName.Text = "";
      this.tbSeriesName.TextChanged += new EventHandler(this.OnSeriesNameTextChanged);
      this.btOK.DialogResult = DialogResult.OK;
      this.btOK.Enabled = false;
      this.btOK.Location = new Point(96, 80);
      this.btOK.Name = "btOK";
      this.btOK.Size = new Size(80, 24);
      this.btOK.TabIndex = 4;
      this.btOK.Text = "O&K";
      this.button2.DialogResult = DialogResult.Cancel;
      this.button2.Location = new Point(184, 80);
      this.button2.Name = "button2";
      this.button2.Size = new Size(80, 24);
      this.button2.TabIndex = 5;
      this.button2.Text = "&Cancel";
      this.label2.Location = new Point(8, 48);
      this.label2.Name = "label2";
      this.label2.Size = new Size(72, 16);
      this.label2.TabIndex = 6;
      this.label2.Text = "Description:";
      this.label2.TextAlign = ContentAlignment.MiddleLeft;
      this.tbDescription.Location = new Point(88, 48);
      this.tbDescription.Name = "tbDescription";
      this.tbDescription.Size = new Size(184, 20);
      this.tbDescription.TabIndex = 7;
      this.tbDescription.Text = "";
      this.AcceptButton = (IButtonControl) this.btOK;
      this.AutoScaleBaseSize = new Size(5, 13);
      this.CancelButton = (IButtonControl) this.button2;
      this.ClientSize = new Size(282, 119);
      this.Controls.Add((Control) this.tbDescription);
      this.Controls.Add((Control) this.label2);
      this.Controls.Add((Control) this.button2);
      this.Controls.Add((Control) this.btOK);
      this.Controls.Add((Control) this.tbSeriesName);
      this.Controls.Add((Control) this.label1);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "NewDistributedDataStorageWindow";
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "New series";
      this.ResumeLayout(false);
    }

    private void OnSeriesNameTextChanged(object sender, EventArgs e)
    {
      this.btOK.Enabled = this.SeriesName != "";
    }

    public string SeriesName
    {
      get
      {
        return this.tbSeriesName.Text.Trim();
      }
    }

    public string Description
    {
      get
      {
        return this.tbDescription.Text.Trim();
      }
    }
  }
}
