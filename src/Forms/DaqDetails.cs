/*
 * Shows a document's DAQ controllers in a list that fills the form. Constructing with a document,
 * or calling Update, binds the list to that document's DAQMaster and refreshes it. The add handler
 * appends a new DAQ to the current document's DAQMaster, so a document must be set first, then
 * refreshes again.
 */
using System;
using System.Windows.Forms;
using telmeren.SensorMat.Controls;
using telmeren.SensorMat.Document;
using telmeren.SensorMat.DAQ;

namespace telmeren.SensorMat.Forms;

public partial class DaqDetails : Form
{
    private Document.Document? _document;

    public DaqDetails()
    {
        InitializeComponent();
    }

    /// <summary>
    /// A null document gives the list a null DAQMaster.
    /// </summary>
    public DaqDetails(Document.Document? document)
    {
        InitializeComponent();

        // The list shows the document's controllers, as after Update.
        _document = document;
        _daqControllerList.Update(document?.DAQMaster);
        RefreshDetails();
    }

    public void RefreshDetails() => _daqControllerList.RefreshDetails();

    public void Update(Document.Document doc)
    {
        _document = doc;
        _daqControllerList.Update(doc.DAQMaster);
        
        RefreshDetails();
    }

    private void _addDaq_Click(object sender, EventArgs e)
    {
        var newController = new DAQ.DAQ();
        _document!.DAQMaster.DAQs.Add(newController);
        // Refreshes only after the DAQs collection has changed.
        RefreshDetails();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
