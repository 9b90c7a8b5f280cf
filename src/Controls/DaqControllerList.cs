using System.Windows.Forms;
using telmeren.SensorMat.DAQ;

namespace telmeren.SensorMat.Controls;

/// <summary>
/// A row per DAQ controller of a master: its ID, interval and number of sensors. A controller
/// without an ID yet shows as a DaqControllerListItemNew, where it is named or dropped.
/// </summary>
public class DaqControllerList : UserControl
{
    private DAQMaster? _master;
    private readonly FlowLayoutPanel _rows = new FlowLayoutPanel
    {
        Dock = DockStyle.Fill,
        FlowDirection = FlowDirection.TopDown,
        WrapContents = false,
        AutoScroll = true
    };

    public DaqControllerList()
    {
        Controls.Add(_rows);
    }

    public void Update(DAQMaster? master)
    {
        _master = master;
        RefreshDetails();
    }

    public void RefreshDetails()
    {
        _rows.Controls.Clear();
        if (_master == null) return;
        foreach (DAQ.DAQ daq in _master.DAQs)
            _rows.Controls.Add(daq.ID == null ? NewItem(daq) : new Label
            {
                AutoSize = true,
                Text = $"{daq.ID}: every {daq.Interval} ms, {daq.Sensors.Count} sensors"
            });
    }

    /// <summary>
    /// OK gives the controller the ID and interval entered; Cancel removes it from the master.
    /// </summary>
    private DaqControllerListItemNew NewItem(DAQ.DAQ daq)
    {
        var item = new DaqControllerListItemNew { Interval = daq.Interval };
        item.InputClosed += (sender, e) =>
        {
            if (item.DialogResult == DialogResult.OK)
            {
                daq.ID = item.ID;
                daq.Interval = item.Interval;
            }
            else
                _master!.DAQs.Remove(daq);
            RefreshDetails();
        };
        return item;
    }
}
