using System.Windows.Forms;

namespace OfficeRVT
    {
    partial class PasteDlg
        {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code
        protected void InitializeComponent()
            {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
            System.Windows.Forms.Label separator3;
            this.lblScale = new System.Windows.Forms.Label();
            this.optScale = new System.Windows.Forms.ComboBox();
            this.btnPickOrigin = new System.Windows.Forms.Button();
            this.btnPickWidth = new System.Windows.Forms.Button();
            this.btnFinish = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tglSplitToColumns = new System.Windows.Forms.CheckBox();
            this.btnPickColumns = new System.Windows.Forms.Button();
            this.btnRedraw = new System.Windows.Forms.Button();
            this.tglRepeatHeader = new System.Windows.Forms.CheckBox();
            this.txtHeaderRows = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.separator1 = new System.Windows.Forms.Label();
            this.tglAuto = new System.Windows.Forms.CheckBox();
            flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            separator3 = new System.Windows.Forms.Label();
            flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblScale
            // 
            this.lblScale.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblScale.Location = new System.Drawing.Point(106, 11);
            this.lblScale.Name = "lblScale";
            this.lblScale.Size = new System.Drawing.Size(57, 23);
            this.lblScale.TabIndex = 0;
            this.lblScale.Text = "Scale:";
            this.lblScale.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // optScale
            // 
            this.optScale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.optScale.Location = new System.Drawing.Point(172, 12);
            this.optScale.Name = "optScale";
            this.optScale.Size = new System.Drawing.Size(159, 21);
            this.optScale.TabIndex = 1;
            this.optScale.SelectedIndexChanged += new System.EventHandler(this.optScale_Changed);
            // 
            // btnPickOrigin
            // 
            this.btnPickOrigin.Location = new System.Drawing.Point(3, 3);
            this.btnPickOrigin.Name = "btnPickOrigin";
            this.btnPickOrigin.Size = new System.Drawing.Size(60, 23);
            this.btnPickOrigin.TabIndex = 4;
            this.btnPickOrigin.Text = "Origin";
            this.btnPickOrigin.UseVisualStyleBackColor = true;
            this.btnPickOrigin.Click += new System.EventHandler(this.btnOrigin_Click);
            this.btnPickOrigin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnOrigin_KeyDown);
            // 
            // btnPickWidth
            // 
            this.btnPickWidth.Location = new System.Drawing.Point(69, 3);
            this.btnPickWidth.Name = "btnPickWidth";
            this.btnPickWidth.Size = new System.Drawing.Size(60, 23);
            this.btnPickWidth.TabIndex = 4;
            this.btnPickWidth.Text = "Scale";
            this.btnPickWidth.UseVisualStyleBackColor = true;
            this.btnPickWidth.Click += new System.EventHandler(this.btnScale_Click);
            this.btnPickWidth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnScale_KeyDown);
            // 
            // btnFinish
            // 
            this.btnFinish.FlatAppearance.BorderSize = 0;
            this.btnFinish.Image = null;
            this.btnFinish.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFinish.Location = new System.Drawing.Point(16, 216);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(107, 23);
            this.btnFinish.TabIndex = 11;
            this.btnFinish.Text = "Apply";
            this.btnFinish.UseVisualStyleBackColor = true;
            this.btnFinish.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(236, 216);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(95, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tglSplitToColumns
            // 
            this.tglSplitToColumns.AutoSize = true;
            this.tglSplitToColumns.Location = new System.Drawing.Point(83, 51);
            this.tglSplitToColumns.Name = "tglSplitToColumns";
            this.tglSplitToColumns.Size = new System.Drawing.Size(108, 17);
            this.tglSplitToColumns.TabIndex = 12;
            this.tglSplitToColumns.Text = "Specify columns:";
            this.tglSplitToColumns.UseVisualStyleBackColor = true;
            this.tglSplitToColumns.CheckedChanged += new System.EventHandler(this.splitToColumns_CheckedChanged);
            // 
            // btnPickColumns
            // 
            this.btnPickColumns.Location = new System.Drawing.Point(259, 53);
            this.btnPickColumns.Name = "btnPickColumns";
            this.btnPickColumns.Size = new System.Drawing.Size(72, 24);
            this.btnPickColumns.TabIndex = 18;
            this.btnPickColumns.Text = "Define...";
            this.toolTip.SetToolTip(this.btnPickColumns, "Define comma separated column widths in millimeters");
            this.btnPickColumns.UseVisualStyleBackColor = true;
            this.btnPickColumns.Click += new System.EventHandler(this.btnColumns_Click);
            this.btnPickColumns.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnColumns_KeyDown);
            // 
            // btnRedraw
            // 
            this.btnRedraw.AutoSize = true;
            this.btnRedraw.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnRedraw.Image = null;
            this.btnRedraw.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRedraw.Location = new System.Drawing.Point(138, 3);
            this.btnRedraw.Name = "btnRedraw";
            this.btnRedraw.Size = new System.Drawing.Size(60, 23);
            this.btnRedraw.TabIndex = 21;
            this.btnRedraw.Text = "Redraw";
            this.btnRedraw.UseVisualStyleBackColor = true;
            this.btnRedraw.Click += new System.EventHandler(this.btnRedraw_Click);
            // 
            // tglRepeatHeader
            // 
            this.tglRepeatHeader.AutoSize = true;
            this.tglRepeatHeader.Location = new System.Drawing.Point(30, 80);
            this.tglRepeatHeader.Name = "tglRepeatHeader";
            this.tglRepeatHeader.Size = new System.Drawing.Size(110, 17);
            this.tglRepeatHeader.TabIndex = 22;
            this.tglRepeatHeader.Text = "Repeat # of rows:";
            this.tglRepeatHeader.UseVisualStyleBackColor = true;
            this.tglRepeatHeader.CheckedChanged += new System.EventHandler(this.repeatHeader_CheckedChanged);
            // 
            // txtHeaderRows
            // 
            this.txtHeaderRows.Location = new System.Drawing.Point(175, 80);
            this.txtHeaderRows.Name = "txtHeaderRows";
            this.txtHeaderRows.Size = new System.Drawing.Size(30, 20);
            this.txtHeaderRows.TabIndex = 23;
            this.txtHeaderRows.Text = "1";
            this.txtHeaderRows.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtHeaderRows.TextChanged += new System.EventHandler(this.headerRows_TextChanged);
            this.txtHeaderRows.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Num_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(210, 83);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(131, 13);
            this.label1.TabIndex = 24;
            this.label1.Text = "(only applicable to tables)";
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 32767;
            this.toolTip.AutomaticDelay = 50;
            this.toolTip.InitialDelay = 50;
            this.toolTip.ReshowDelay = 2500;
            this.toolTip.ShowAlways = true;
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.AutoSize = true;
            flowLayoutPanel1.Controls.Add(this.btnPickOrigin);
            flowLayoutPanel1.Controls.Add(separator3);
            flowLayoutPanel1.Controls.Add(this.btnPickWidth);
            flowLayoutPanel1.Controls.Add(this.btnRedraw);
            flowLayoutPanel1.Location = new System.Drawing.Point(26, 142);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 7);
            flowLayoutPanel1.Size = new System.Drawing.Size(207, 36);
            flowLayoutPanel1.TabIndex = 25;
            // 
            // separator3
            // 
            separator3.BackColor = System.Drawing.Color.Silver;
            separator3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            separator3.Location = new System.Drawing.Point(132, 0);
            separator3.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            separator3.Name = "separator3";
            separator3.Size = new System.Drawing.Size(1, 20);
            separator3.TabIndex = 49;
            // 
            // separator1
            // 
            this.separator1.BackColor = System.Drawing.Color.Silver;
            this.separator1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.separator1.Location = new System.Drawing.Point(-3, 127);
            this.separator1.Name = "separator1";
            this.separator1.Size = new System.Drawing.Size(406, 1);
            this.separator1.TabIndex = 49;
            // 
            // tglAuto
            // 
            this.tglAuto.AutoSize = true;
            this.tglAuto.Location = new System.Drawing.Point(109, 109);
            this.tglAuto.Name = "tglAuto";
            this.tglAuto.Size = new System.Drawing.Size(182, 17);
            this.tglAuto.TabIndex = 50;
            this.tglAuto.Text = "Auto override original paste scale";
            this.tglAuto.UseVisualStyleBackColor = true;
            this.tglAuto.CheckedChanged += new System.EventHandler(this.tglAuto_CheckedChanged);
            // 
            // PasteDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(343, 252);
            this.Controls.Add(this.tglAuto);
            this.Controls.Add(flowLayoutPanel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtHeaderRows);
            this.Controls.Add(this.tglRepeatHeader);
            this.Controls.Add(this.btnPickColumns);
            this.Controls.Add(this.tglSplitToColumns);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnFinish);
            this.Controls.Add(this.optScale);
            this.Controls.Add(this.lblScale);
            this.Controls.Add(separator3);
            this.Controls.Add(this.separator1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PasteDLg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Paste Options";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PasteDlg_KeyDown);
            flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
            }
        #endregion

        private Label lblScale;
        private ComboBox optScale;
        private Button btnPickOrigin;
        private Button btnPickWidth;
        private Button btnFinish;
        private Button btnCancel;
        private CheckBox tglSplitToColumns;
        private CheckBox tglRepeatHeader;
        private TextBox txtHeaderRows;
        private Label label1;
        private Button btnPickColumns;
        private Button btnRedraw;
        private ToolTip toolTip;
        private Label separator2;
        private Label separator1;
        private CheckBox tglAuto;
        }
    }
