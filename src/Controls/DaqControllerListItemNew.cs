/*
 * Collects an ID string and a millisecond interval in a bordered input item. Clicking OK or Cancel
 * records the matching DialogResult and then raises InputClosed, so the host can read
 * DialogResult, ID and Interval from its handler. The result is stored before the event fires, so
 * handlers see the outcome of the click that raised it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace telmeren.SensorMat.Controls;

public class DaqControllerListItemNew : UserControl
{
    /// <summary>
    /// Stays at the default DialogResult.None until a button is clicked, then holds the last
    /// button's choice.
    /// </summary>
    private DialogResult mResult;
    private EventHandler InputClosedEvent;
    private IContainer components;
    private Label label_Interval;
    private NumericUpDown numericUpDown_Interval;
    private Panel panel1;
    private Button button_OK;
    private Button button_Cancel;
    private Button button_Remove;
    private Label label_ID;
    private TextBox textBox_ID;
    private PictureBox pictureBox_State;

    public DaqControllerListItemNew()
    {
        // Must run first because ID and Interval write into controls created here. It sets the
        // interval to 60000, which the next lines replace with 1000.
        InitializeComponent();
        ID = "mat";
        Interval = 1000;
    }

    public DialogResult DialogResult => mResult;

    private void SetResult(DialogResult result) { mResult = result; }

    public event EventHandler InputClosed
    {
        add
        {
            var original = InputClosedEvent;
            EventHandler beforeUpdate;
            EventHandler afterUpdate;
            // If another thread changed the handler list between the read and the swap,
            // CompareExchange returns the newer list and the loop rebuilds from it, so no
            // concurrent subscription is lost.
            do
            {
                beforeUpdate = original;
                afterUpdate = (EventHandler)Delegate.Combine(beforeUpdate, value);
                original = Interlocked.CompareExchange(ref InputClosedEvent, afterUpdate, beforeUpdate);
            } while (original != beforeUpdate);
        }
        remove
        {
            var original = InputClosedEvent;
            EventHandler beforeUpdate;
            EventHandler afterUpdate;
            // Uses the same retry loop as add but with Delegate.Remove; removing a handler that
            // was never added leaves the list unchanged.
            do
            {
                beforeUpdate = original;
                afterUpdate = (EventHandler)Delegate.Remove(beforeUpdate, value);
                original = Interlocked.CompareExchange(ref InputClosedEvent, afterUpdate, beforeUpdate);
            } while (original != beforeUpdate);
        }
    }

    /// <summary>
    /// Reads the field once and raises nothing when no handler is subscribed.
    /// </summary>
    private void OnInputClosed() => InputClosedEvent?.Invoke(this, EventArgs.Empty);

    public string ID
    {
        get => textBox_ID.Text;
        set => textBox_ID.Text = value;
    }

    public int Interval
    {
        get => (int)numericUpDown_Interval.Value;
        // The control accepts only 0 to 60000 here, so a value outside that range throws
        // ArgumentOutOfRangeException instead of being clamped.
        set => numericUpDown_Interval.Value = value;
    }

    private void BtnOK_Click(object sender, EventArgs e)
    {
        SetResult(DialogResult.OK);
        OnInputClosed();
    }

    private void BtnCancel_Click(object sender, EventArgs e)
    {
        SetResult(DialogResult.Cancel);
        OnInputClosed();
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        label_Interval = new Label();
        numericUpDown_Interval = new NumericUpDown();
        button_OK = new Button();
        button_Cancel = new Button();
        label_ID = new Label();
        textBox_ID = new TextBox();
        ((System.ComponentModel.ISupportInitialize)numericUpDown_Interval).BeginInit();
        SuspendLayout();
        // 
        // label_Interval
        // 
        label_Interval.AutoSize = true;
        label_Interval.Location = new Point(4, 35);
        label_Interval.Name = "label_Interval";
        label_Interval.Size = new Size(85, 15);
        label_Interval.TabIndex = 2;
        label_Interval.Text = "Interval (ms):";
        // 
        // numericUpDown_Interval
        // 
        numericUpDown_Interval.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        numericUpDown_Interval.Location = new Point(105, 33);
        numericUpDown_Interval.Maximum = new decimal(new int[] { 60000, 0, 0, 0 });
        numericUpDown_Interval.Name = "numericUpDown_Interval";
        numericUpDown_Interval.Size = new Size(56, 23);
        numericUpDown_Interval.TabIndex = 3;
        numericUpDown_Interval.Value = new decimal(new int[] { 60000, 0, 0, 0 });
        // 
        // button_OK
        // 
        button_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        button_OK.Location = new Point(215, 60);
        button_OK.Name = "button_OK";
        button_OK.Size = new Size(31, 23);
        button_OK.TabIndex = 5;
        button_OK.Text = "OK";
        button_OK.UseVisualStyleBackColor = true;
        button_OK.Click += BtnOK_Click;
        // 
        // button_Cancel
        // 
        button_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        button_Cancel.Location = new Point(4, 60);
        button_Cancel.Name = "button_Cancel";
        button_Cancel.Size = new Size(75, 23);
        button_Cancel.TabIndex = 7;
        button_Cancel.Text = "Cancel";
        button_Cancel.UseVisualStyleBackColor = true;
        button_Cancel.Click += BtnCancel_Click;
        // 
        // label_ID
        // 
        label_ID.AutoSize = true;
        label_ID.Location = new Point(4, 7);
        label_ID.Name = "label_ID";
        label_ID.Size = new Size(18, 15);
        label_ID.TabIndex = 8;
        label_ID.Text = "ID";
        // 
        // textBox_ID
        // 
        textBox_ID.BorderStyle = BorderStyle.FixedSingle;
        textBox_ID.Location = new Point(105, 4);
        textBox_ID.Name = "textBox_ID";
        textBox_ID.Size = new Size(141, 23);
        textBox_ID.TabIndex = 9;
        // 
        // DaqControllerListItemNew
        // 
        AutoScaleDimensions = new SizeF(7F, 15F);
        AutoScaleMode = AutoScaleMode.Font;
        BorderStyle = BorderStyle.FixedSingle;
        Controls.Add(textBox_ID);
        Controls.Add(label_ID);
        Controls.Add(button_Cancel);
        Controls.Add(button_OK);
        Controls.Add(numericUpDown_Interval);
        Controls.Add(label_Interval);
        Name = "DaqControllerListItemNew";
        Padding = new Padding(1);
        Size = new Size(250, 87);
        ((System.ComponentModel.ISupportInitialize)numericUpDown_Interval).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion
}
