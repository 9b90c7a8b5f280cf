using System.Windows.Forms;

namespace telmeren.SensorMat.Forms
{
    partial class DaqDetails
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this._daqControllerList = new telmeren.SensorMat.Controls.DaqControllerList();
            this.SuspendLayout();
            // 
            // _controllerList
            // 
            this._daqControllerList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._daqControllerList.Dock = System.Windows.Forms.DockStyle.Fill;
            this._daqControllerList.Location = new System.Drawing.Point(5, 5);
            this._daqControllerList.Name = "_controllerList";
            this._daqControllerList.Padding = new System.Windows.Forms.Padding(2);
            this._daqControllerList.Size = new System.Drawing.Size(255, 440);
            this._daqControllerList.TabIndex = 0;
            
            // 
            // DaqDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(265, 450);
            this.Controls.Add(this._daqControllerList);
            this.Name = "DaqDetails";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Text = "DaqDetails";
            this.ResumeLayout(false);
        }

        private Controls.DaqControllerList _daqControllerList;
    }
}
