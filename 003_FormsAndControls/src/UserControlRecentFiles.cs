/*
 * Shows a list of recent file paths, either as ten clickable labels or as a list box, and reports
 * leaving the control and clicking a file to the host through events. The host calls Initialize
 * before the control loads. The Load handler then picks the mode, fills the labels or the list box
 * from the stored list, and shortens label texts that are wider than the control. Mouse moves,
 * from the labels, the list box or a host forwarding coordinates, highlight the label or select
 * the item under the pointer. The highlighted label is kept in _last, and the mouse-down handler
 * maps it back to a file path by the number in its name.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

#endregion

namespace FormsAndControls
{
    public partial class UserControlRecentFiles : UserControl
    {
        #region fields / properties

        /// <summary>
        /// Replaced by Initialize with the caller's own list object; label i shows entry i, so the
        /// list order decides which label opens which path.
        /// </summary>
        private List<string> _lsRecentFiles = new List<string>();
        /// <summary>
        /// SetFileNames gives label i the file at index i, while GetIndexFromLabel reads the index
        /// from the label name, so lb1 must stay first and lb10 last.
        /// </summary>
        private List<Label> _lsLabels = new List<Label>();
        /// <summary>
        /// Shown in lb1 when label mode starts with no recent files.
        /// </summary>
        private string _strTextNoRecentFiles = string.Empty;

        public delegate void LeaveControl();
        public event LeaveControl OnLeaveControl;
        public delegate void FileClicked(string sPath);
        public event FileClicked OnFileClicked;
        private ToolTip _toolTip = new ToolTip();

        /// <summary>
        /// When true, OnMouseMove converts the incoming point from the parent's coordinates and
        /// finds the hovered label by position instead of by sender.
        /// </summary>
        private bool _bShownInModalles = false;
        public bool ShownInModalles
        {
            get { return _bShownInModalles; }
            set { _bShownInModalles = value; }
        }

        private bool _bShowTooltips = true;
        public bool ShowTooltips
        {
            get { return _bShowTooltips; }
            set { _bShowTooltips = value; }
        }

        public string TextNoRecentFiles
        {
            get { return _strTextNoRecentFiles; }
            set { _strTextNoRecentFiles = value; }
        }

        #endregion
        #region Init

        private List<string> _lsFilterExtensions = new List<string>();

        public UserControlRecentFiles()
        {
            InitializeComponent();

            _lsLabels.Add(this.lb1);
            _lsLabels.Add(this.lb2);
            _lsLabels.Add(this.lb3);
            _lsLabels.Add(this.lb4);
            _lsLabels.Add(this.lb5);
            _lsLabels.Add(this.lb6);
            _lsLabels.Add(this.lb7);
            _lsLabels.Add(this.lb8);
            _lsLabels.Add(this.lb9);
            _lsLabels.Add(this.lb10);
        }

        #endregion

        private bool _bLabelMode;
        /// <summary>
        /// Must run before the Load event, because the Load handler reads both values; a later call
        /// changes which paths clicks resolve to but not the displayed texts.
        /// </summary>
        public void Initialize(List<string> lsRecentOpenedFiles, bool bLabelMode)
        {
            this._bLabelMode = bLabelMode;
            this._lsRecentFiles = lsRecentOpenedFiles;
        }

        #region Events

        private void UserControl1_OnLoad(object sender, System.EventArgs e)
        {
            if (_bLabelMode)
            {
                SetLabelText();
                this.lbxRecentFiles.Visible = false;
                // With no files every label has just been blanked, so only lb1 shows the
                // placeholder; SetFileNames then assigns no text but still sets tooltips.
                if (_lsRecentFiles.Count == 0)
                {
                    this.lb1.Text = _strTextNoRecentFiles;
                }
                SetFileNames();
            }
            else
            {
                // List-box mode: the list box covers the whole control and the labels are hidden.
                this.lbxRecentFiles.Location = new Point(0, 0);
                this.lbxRecentFiles.Width = this.Width;
                this.lbxRecentFiles.Height = this.Height;
                SetLabelVisible(false);
            }

            // Runs in both modes and replaces the designer's sample items.
            this.lbxRecentFiles.Items.Clear();
            foreach (string str in _lsRecentFiles)
            {
                this.lbxRecentFiles.Items.Add(str);
            }
            // Runs after the labels are filled, so the tooltips set in SetFileNames keep full
            // paths while the label texts may be shortened.
            SetMaxCharsForLabelValues();
        }

        public void OnMouseMove(object sender, System.Drawing.Point pointMouse)
        {
            if(ShownInModalles)
            {
                // The point is taken as relative to Parent's client area and converted through
                // screen coordinates into this control's client area.
                pointMouse = this.Parent.PointToScreen(pointMouse);
                pointMouse = this.PointToClient(pointMouse);
            }
            if (_bLabelMode)
            {
                // Restores the previous highlight; if no label matches, _last keeps its old value,
                // so that label is highlighted again and stays the click target.
                if (_last != null)
                {
                    _last.ForeColor = Color.RoyalBlue;
                }
                foreach (Label lbl in _lsLabels)
                {
                    if(!ShownInModalles)
                    {
                        if (sender == lbl)
                        {
                            _last = lbl;
                        }
                    }
                    else
                    {
                        if(FormsAndControls.Controls.IsIn(pointMouse.X, pointMouse.Y, lbl))
                        {
                            _last = lbl;
                        }
                    }
                }
                if (_last != null)
                {
                    _last.ForeColor = Color.DarkBlue;
                }
                return;
            }

            // Selects the item whose rectangle strictly contains the point; a point on an edge or
            // below the last item clears the selection with -1.
            for (int i = 0; i < this.lbxRecentFiles.Items.Count; i++)
            {
                Rectangle r = this.lbxRecentFiles.GetItemRectangle(i);

                //mouse is somewhere onto pointeredItem
                if(pointMouse.X > r.X && pointMouse.X < r.X + r.Width
                    && pointMouse.Y > r.Y && pointMouse.Y < r.Y + r.Height)
                {
                    this.lbxRecentFiles.SelectedIndex = i;
                    return;
                }
            }
            this.lbxRecentFiles.SelectedIndex = -1;
        }

        private void UserControl1_MouseLeave(object sender, EventArgs e)
        {
            // MouseLeave also fires when the pointer moves onto a child label or the list box, so
            // OnLeaveControl is raised only when Controls.IsIn reports the cursor outside this
            // control.
            Point point = this.PointToClient(System.Windows.Forms.Cursor.Position);
            if (FormsAndControls.Controls.IsIn(point, this))
            {
                return;
            }
            if (OnLeaveControl != null)
            {
                OnLeaveControl();
            }
            
        }

        public void OnMouseDown(object sender, MouseEventArgs e)
        {
            // The target comes from _last, set by the latest mouse move, not from sender: with
            // _last = lb3 the index is 2, and with only two recent files the path falls back to an
            // empty string.
            Label lab = _last;
            int iIndex = GetIndexFromLabel(lab);
            string strPath;
            if (iIndex < 0 || iIndex >= _lsRecentFiles.Count)
            {
                strPath = string.Empty;
            }
            else
            {
                strPath = _lsRecentFiles[iIndex];
            }
            // No event is raised without a highlighted label, but an empty path can still be
            // passed.
            if (lab != null  && OnFileClicked != null)
            {
                OnFileClicked(strPath);
            }
                
        }

        private int GetIndexFromLabel(Label label)
        {

            int iIndex = -1;
            if (label == null)
            {
                return -1;
            }
            // Drops the two-character prefix and parses the rest: lb10 gives 10 and index 9; a
            // name that does not parse leaves 0 and returns -1.
            string strPart = label.Name.Substring(2);
            int.TryParse(strPart, out iIndex);
            iIndex--;
            return iIndex;
        }

        #endregion

        #region Set Dates


        private void SetLabelText()
        {
            foreach (Label lbl in _lsLabels)
            {
                lbl.Text = string.Empty;
            }
        }

        void SetLabelVisible(bool val)
        {
            foreach (Label lbl in _lsLabels)
            {
                lbl.Visible = val;
            }

        }

        #endregion
        #region FormatLabels

        void SetMaxCharsForLabelValues()
        {
            System.Drawing.Graphics g = this.CreateGraphics();
            foreach (Label lbl in _lsLabels)
            {
                SizeF sizeText = g.MeasureString(lbl.Text, lbl.Font);
                // Only labels at least as wide as the control are shortened.
                if (sizeText.Width < this.Width)
                {
                    continue;
                }
                string strModText = SetMaxCharsForLabelValues(g, lbl, lbl.Text, this.Width);
                lbl.Text = strModText;
            }
            g.Dispose();
        }

        /// <summary>
        /// Starts from "..." plus the file name, then copies characters of the full path in front
        /// of it one at a time until the measured width reaches iMaxWidth, and removes the last one
        /// copied. This leaves the longest path prefix that measured narrower. For example,
        /// C:\a\f.txt goes through ...f.txt, C...f.txt, C:...f.txt and so on. If "..." plus the
        /// name is already too wide, it is returned unchanged.
        /// </summary>
        string SetMaxCharsForLabelValues(Graphics g, Label lbl, string strPath, int iMaxWidth)
        {
            int width = 0;
            string txt;
            int iAddIndex = 0;
            SizeF size;
            txt = string.Format("...{0}", Path.GetFileName(strPath));

            size = g.MeasureString(txt, lbl.Font);
            width = (int)size.Width;

            while (width < iMaxWidth)
            {
                txt = txt.Insert(iAddIndex, strPath.Substring(iAddIndex, 1));
                size = g.MeasureString(txt, lbl.Font);
                width = (int)size.Width;
                iAddIndex++;
            }
            if (iAddIndex > 0)
            {
                txt = txt.Remove(iAddIndex - 1, 1);
            }

            return txt;
        }

        private void SetFileNames()
        {
            // Stops at the shorter of the two lists, so paths beyond the tenth get no label.
            for (int i = 0; i < _lsLabels.Count && i < _lsRecentFiles.Count; i++)
            {
                _lsLabels[i].Text = _lsRecentFiles[i];
            }
            if (_bShowTooltips)
            {
                SetTooltips();
            }
        }

        void SetTooltips()
        {
            // Passed by ref, so the helper may configure the instance or replace it.
            FormsAndControls.Controls.SetStandardTooltip(ref _toolTip);

            foreach (Label lbl in _lsLabels)
            {
                // Every label gets a tooltip, including blank ones; the text is the label's
                // current text, taken before any shortening.
                _toolTip.SetToolTip(lbl, string.Format("{0}", lbl.Text));
            }
        }


        #endregion

        #region FormatLabelColors
        /// <summary>
        /// The currently highlighted label; written by OnMouseMove and read by OnMouseDown to
        /// decide which file was clicked.
        /// </summary>
        Label _last;

        private void UserControl1_MouseMove(object sender, MouseEventArgs e)
        {
            // The coordinates are relative to sender, the label or list box that raised the event.
            Point point = new Point(e.X, e.Y);
            OnMouseMove(sender, point);
        }

        #endregion

    }
}
