using System;
using System.Globalization;
using System.Windows.Forms;

namespace OfficeRVT
    {
    partial class PDFDlg
        {
        private void InitializeComponent()
            {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.lblSource = new System.Windows.Forms.Label();
            this.btnSelect = new System.Windows.Forms.Button();
            this.txtSource = new System.Windows.Forms.TextBox();
            this.lblPages = new System.Windows.Forms.Label();
            this.txtPages = new System.Windows.Forms.TextBox();
            this.lblResolution = new System.Windows.Forms.Label();
            this.optResolution = new System.Windows.Forms.ComboBox();
            this.lblRefType = new System.Windows.Forms.Label();
            this.optRefType = new System.Windows.Forms.ComboBox();
            this.lblScale = new System.Windows.Forms.Label();
            this.txtScale = new System.Windows.Forms.TextBox();
            this.tgl2Points = new System.Windows.Forms.CheckBox();
            this.btnPickOrigin = new System.Windows.Forms.Button();
            this.btnPickScale = new System.Windows.Forms.Button();
            this.btnRedraw = new System.Windows.Forms.Button();
            this.btnFinish = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblSource
            // 
            this.lblSource.Location = new System.Drawing.Point(12, 12);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(300, 23);
            this.lblSource.Text = "(no file chosen)";
            this.lblSource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSource.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new System.Drawing.Point(318, 12);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(75, 23);
            this.btnSelect.Text = "Select...";
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // txtSource
            // 
            this.txtSource.Location = new System.Drawing.Point(12, 12);
            this.txtSource.Name = "txtSource";
            this.txtSource.Size = new System.Drawing.Size(300, 20);
            this.txtSource.Visible = false;
            // 
            // lblPages
            // 
            this.lblPages.Location = new System.Drawing.Point(12, 47);
            this.lblPages.Name = "lblPages";
            this.lblPages.Size = new System.Drawing.Size(85, 13);
            this.lblPages.Text = "Pages:";
            // 
            // txtPages
            // 
            this.txtPages.Location = new System.Drawing.Point(110, 44);
            this.txtPages.Name = "txtPages";
            this.txtPages.Size = new System.Drawing.Size(120, 20);
            this.toolTip.SetToolTip(this.txtPages, "Pages such as 1,3-5; empty for every page");
            this.txtPages.TextChanged += new System.EventHandler(this.OnSomethingChanged);
            this.txtPages.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Num_KeyPress);
            // 
            // lblResolution
            // 
            this.lblResolution.Location = new System.Drawing.Point(12, 75);
            this.lblResolution.Name = "lblResolution";
            this.lblResolution.Size = new System.Drawing.Size(85, 13);
            this.lblResolution.Text = "Resolution (dpi):";
            // 
            // optResolution
            // 
            this.optResolution.Location = new System.Drawing.Point(110, 72);
            this.optResolution.Name = "optResolution";
            this.optResolution.Size = new System.Drawing.Size(120, 21);
            this.optResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.optResolution.Items.AddRange(new object[] { "72", "150", "300", "600" });
            this.optResolution.SelectedIndexChanged += new System.EventHandler(this.OnSomethingChanged);
            // 
            // lblRefType
            // 
            this.lblRefType.Location = new System.Drawing.Point(12, 103);
            this.lblRefType.Name = "lblRefType";
            this.lblRefType.Size = new System.Drawing.Size(85, 13);
            this.lblRefType.Text = "Reference:";
            // 
            // optRefType
            // 
            this.optRefType.Location = new System.Drawing.Point(110, 100);
            this.optRefType.Name = "optRefType";
            this.optRefType.Size = new System.Drawing.Size(120, 21);
            this.optRefType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.optRefType.Items.AddRange(new object[] { "Import", "Link" });
            this.optRefType.SelectedIndexChanged += new System.EventHandler(this.OnSomethingChanged);
            // 
            // lblScale
            // 
            this.lblScale.Location = new System.Drawing.Point(12, 131);
            this.lblScale.Name = "lblScale";
            this.lblScale.Size = new System.Drawing.Size(85, 13);
            this.lblScale.Text = "Scale factor:";
            // 
            // txtScale
            // 
            this.txtScale.Location = new System.Drawing.Point(110, 128);
            this.txtScale.Name = "txtScale";
            this.txtScale.Size = new System.Drawing.Size(60, 20);
            this.txtScale.Text = "1";
            this.txtScale.TextChanged += new System.EventHandler(this.OnScaleChanged);
            this.txtScale.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Num_KeyPress);
            // 
            // tgl2Points
            // 
            this.tgl2Points.Location = new System.Drawing.Point(180, 130);
            this.tgl2Points.Name = "tgl2Points";
            this.tgl2Points.Size = new System.Drawing.Size(80, 17);
            this.tgl2Points.Text = "2 Points";
            this.tgl2Points.AutoSize = true;
            this.tgl2Points.CheckedChanged += new System.EventHandler(this.OnSomethingChanged);
            // 
            // btnPickOrigin
            // 
            this.btnPickOrigin.Location = new System.Drawing.Point(12, 164);
            this.btnPickOrigin.Name = "btnPickOrigin";
            this.btnPickOrigin.Size = new System.Drawing.Size(75, 23);
            this.btnPickOrigin.Text = "Origin";
            this.btnPickOrigin.Click += new System.EventHandler(this.btnPickOrigin_Click);
            // 
            // btnPickScale
            // 
            this.btnPickScale.Location = new System.Drawing.Point(93, 164);
            this.btnPickScale.Name = "btnPickScale";
            this.btnPickScale.Size = new System.Drawing.Size(75, 23);
            this.btnPickScale.Text = "Scale";
            this.btnPickScale.Click += new System.EventHandler(this.btnPickScale_Click);
            // 
            // btnRedraw
            // 
            this.btnRedraw.Location = new System.Drawing.Point(174, 164);
            this.btnRedraw.Name = "btnRedraw";
            this.btnRedraw.Size = new System.Drawing.Size(75, 23);
            this.btnRedraw.Text = "Redraw";
            this.btnRedraw.Click += new System.EventHandler(this.btnRedraw_Click);
            // 
            // btnFinish
            // 
            this.btnFinish.Location = new System.Drawing.Point(12, 204);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(75, 23);
            this.btnFinish.Text = "Finish";
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(318, 204);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // PDFDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(405, 239);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnFinish);
            this.Controls.Add(this.btnRedraw);
            this.Controls.Add(this.btnPickScale);
            this.Controls.Add(this.btnPickOrigin);
            this.Controls.Add(this.tgl2Points);
            this.Controls.Add(this.txtScale);
            this.Controls.Add(this.lblScale);
            this.Controls.Add(this.optRefType);
            this.Controls.Add(this.lblRefType);
            this.Controls.Add(this.optResolution);
            this.Controls.Add(this.lblResolution);
            this.Controls.Add(this.txtPages);
            this.Controls.Add(this.lblPages);
            this.Controls.Add(this.txtSource);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.lblSource);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "PDFDlg";
            this.Text = "Insert PDF";
            this.Shown += new System.EventHandler(this.OnShown);
            this.ResumeLayout(false);
            this.PerformLayout();
            }

        /// <summary>
        /// Fills the dialog from the settings (resolution, reference type) and the paste's data.
        /// </summary>
        public unsafe void SetValues(RTF_SETTINGS* ps_set, LinkData data, bool b_origin)
            {
            ps_currSet = ps_set;
            b_init = true;
            this.optResolution.SelectedIndex = Math.Max(0, this.optResolution.Items.IndexOf(ps_set->j_resolution.ToString()));
            this.optRefType.SelectedIndex = ps_set->j_refType == 1 ? 1 : 0;
            this.txtSource.Text = data.str_resolvedPath;
            if (data.str_resolvedPath != "")
                this.lblSource.Text = data.str_resolvedPath;
            this.txtPages.Text = data.str_pages;
            this.txtScale.Text = data.d_factor.ToString(CultureInfo.CurrentCulture);
            this.tgl2Points.Checked = data.d_width > 0;
            b_originPicked = b_origin;
            b_init = false;
            EnableDisableItems();
            }

        /// <summary>
        /// Stores the options in ps_currSet and the source, pages and factor in the paste's data.
        /// </summary>
        public unsafe void GetValues(LinkData data)
            {
            double d_factor;
            ps_currSet->j_resolution = Convert.ToInt32(this.optResolution.Text);
            ps_currSet->j_refType = this.optRefType.SelectedIndex;
            if (this.txtSource.Text != data.str_resolvedPath)
                {
                data.SetSource(this.txtSource.Text);
                data.l_time = LinkData.FileTime(this.txtSource.Text);
                }
            data.str_pages = this.txtPages.Text;
            if (double.TryParse(this.txtScale.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out d_factor) && d_factor > 0)
                data.d_factor = d_factor;
            if (!Get2Points())
                data.d_width = 0;
            }

        public void EnableDisableItems()
            {
            bool b_source = this.txtSource.Text != "";
            this.btnFinish.Enabled = b_source && b_originPicked;
            this.btnRedraw.Enabled = b_source && b_originPicked;
            this.btnPickScale.Enabled = this.tgl2Points.Checked;
            this.txtScale.Enabled = !this.tgl2Points.Checked;
            }

        private void btnSelect_Click(object sender, EventArgs e)
            {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Select PDF";
            ofd.Filter = "PDF files (*.pdf)|*.pdf";
            if (ofd.ShowDialog() != DialogResult.OK)
                return;
            this.txtSource.Text = ofd.FileName;
            this.lblSource.Text = GetCompactedString(ofd.FileName, this.lblSource.Font, this.lblSource.ClientSize);
            EnableDisableItems();
            }

        private void btnPickOrigin_Click(object sender, EventArgs e)
            {
            this.DialogResult = DialogResult.Yes;
            }

        private void btnPickScale_Click(object sender, EventArgs e)
            {
            this.DialogResult = DialogResult.No;
            }

        private void btnRedraw_Click(object sender, EventArgs e)
            {
            this.DialogResult = DialogResult.Retry;
            }

        private void btnFinish_Click(object sender, EventArgs e)
            {
            this.DialogResult = DialogResult.OK;
            }

        private void btnCancel_Click(object sender, EventArgs e)
            {
            this.DialogResult = DialogResult.Cancel;
            }
        }
    }
