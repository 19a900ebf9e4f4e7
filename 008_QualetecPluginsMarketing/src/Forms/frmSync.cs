/*
 * WinForms implementation of ISyncView. Button clicks become the ExportClick, ImportClick,
 * SegmentHowToClick and StopClick events. SetRunning, ShowProgress and AddAction go through OnUi,
 * which posts to the UI thread with BeginInvoke when called from another thread. SetLists and
 * SelectedList work on the combo box directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Qualetec.Plugins.Marketing.Args;
using Qualetec.Plugins.Marketing.DTO;
using Qualetec.Windows.Forms;

namespace Qualetec.Plugins.Marketing.Forms
{
    /// <summary>
    /// Sync screen laid out in code: list picker and buttons on top, progress bar, and the list of
    /// actions the marketing package reports.
    /// </summary>
    public class frmSync : QualetecForm, ISyncView
    {
        private readonly ComboBox cboList = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220, Name = "cboList" };
        private readonly Button btnExport = new Button { Text = "&Export", Name = "btnExport" };
        private readonly Button btnImport = new Button { Text = "&Import", Name = "btnImport" };
        private readonly Button btnSegment = new Button { Text = "&Segments", Name = "btnSegment" };
        /// <summary>
        /// Stop begins disabled and is only enabled by SetRunning(true).
        /// </summary>
        private readonly Button btnStop = new Button { Text = "S&top", Name = "btnStop", Enabled = false };
        private readonly ProgressBar prgSync = new ProgressBar { Dock = DockStyle.Top, Name = "prgSync" };
        private readonly ListView lvActions = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, Name = "lvActions" };

        public event EventHandler ExportClick;
        public event EventHandler ImportClick;
        public event EventHandler SegmentHowToClick;
        public event EventHandler StopClick;

        public frmSync()
        {
            Name = "frmSync";
            ClientSize = new System.Drawing.Size(640, 400);
            lvActions.Columns.Add("Action", 180);
            lvActions.Columns.Add("Description", 420);
            var top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            top.Controls.AddRange(new Control[] { new Label { Text = "List", AutoSize = true, Padding = new Padding(0, 6, 0, 0) }, cboList, btnExport, btnImport, btnSegment, btnStop });
            // The fill list is added first and the top panel last, so docking puts the panel at
            // the top, the progress bar beneath it and gives the list the rest.
            Controls.Add(lvActions);
            Controls.Add(prgSync);
            Controls.Add(top);
            btnExport.Click += (s, e) => Raise(ExportClick);
            btnImport.Click += (s, e) => Raise(ImportClick);
            btnSegment.Click += (s, e) => Raise(SegmentHowToClick);
            btnStop.Click += (s, e) => Raise(StopClick);
        }

        private void Raise(EventHandler handler)
        {
            // Events with no subscriber are skipped.
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnUi(Action action)
        {
            // Updates arriving after the form is disposed are dropped instead of invoked.
            if (IsDisposed) return;
            if (InvokeRequired) BeginInvoke(action);
            else action();
        }

        public SubscriberList SelectedList
        {
            get { return cboList.SelectedItem as SubscriberList; }
        }

        public void SetLists(IEnumerable<SubscriberList> lists)
        {
            cboList.Items.Clear();
            cboList.Items.AddRange(lists.Cast<object>().ToArray());
            // The first list is selected when there is one; an empty list leaves no selection, so
            // SelectedList returns null.
            if (cboList.Items.Count > 0) cboList.SelectedIndex = 0;
        }

        public void SetRunning(bool running)
        {
            OnUi(() =>
            {
                // While running, the list and the Export and Import buttons are disabled and Stop
                // enabled; Segments stays available either way.
                cboList.Enabled = btnExport.Enabled = btnImport.Enabled = !running;
                btnStop.Enabled = running;
            });
        }

        public void ShowProgress(ProgressEventArgs e)
        {
            // The percentage is truncated and clamped: 42.9 shows as 42, 130 as 100 and -5 as 0.
            OnUi(() => prgSync.Value = Math.Max(0, Math.Min(100, (int) e.PercentComplete)));
        }

        public void AddAction(SynchronisationAction action)
        {
            // Each action is appended as an Action and Description row and scrolled into view.
            OnUi(() => lvActions.Items.Add(new ListViewItem(new[] { action.Action, action.Description })).EnsureVisible());
        }
    }
}
