using System;
using System.Windows.Forms;

namespace OfficeRVT
    {
    partial class ScalesDlg
        {
        private void InitializeComponent()
            {
            this.components = new System.ComponentModel.Container();
            this.gridScale = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colScale = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colWPad = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHPad = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridScale)).BeginInit();
            this.SuspendLayout();
            // 
            // gridScale
            // 
            this.gridScale.Location = new System.Drawing.Point(12, 12);
            this.gridScale.Name = "gridScale";
            this.gridScale.Size = new System.Drawing.Size(400, 220);
            this.gridScale.AllowUserToAddRows = false;
            this.gridScale.AllowUserToDeleteRows = false;
            this.gridScale.AutoGenerateColumns = false;
            this.gridScale.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridScale.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colName, this.colScale, this.colWPad, this.colHPad });
            this.gridScale.DataSource = m_scales;
            this.gridScale.MultiSelect = false;
            this.gridScale.RowHeadersVisible = false;
            this.gridScale.SelectionChanged += new System.EventHandler(this.grid_OnSelectionChanged);
            this.gridScale.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.grid_OnCellValidating);
            this.gridScale.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellEndEdit);
            this.gridScale.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.grid_EditingControlShowing);
            // 
            // colName
            // 
            this.colName.Name = "colName";
            this.colName.HeaderText = "Name";
            this.colName.DataPropertyName = "str_name";
            this.colName.Width = 150;
            // 
            // colScale
            // 
            this.colScale.Name = "colScale";
            this.colScale.HeaderText = "Scale";
            this.colScale.DataPropertyName = "str_scale";
            this.colScale.Width = 80;
            // 
            // colWPad
            // 
            this.colWPad.Name = "colWPad";
            this.colWPad.HeaderText = "Width padding";
            this.colWPad.DataPropertyName = "d_paddingX";
            this.colWPad.Width = 80;
            // 
            // colHPad
            // 
            this.colHPad.Name = "colHPad";
            this.colHPad.HeaderText = "Height padding";
            this.colHPad.DataPropertyName = "d_paddingY";
            this.colHPad.Width = 80;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(420, 12);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_OnClick);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(420, 41);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_OnClick);
            // 
            // btnUp
            // 
            this.btnUp.Location = new System.Drawing.Point(420, 70);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(75, 23);
            this.btnUp.Text = "Up";
            this.btnUp.Click += new System.EventHandler(this.btnUp_OnClick);
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(420, 99);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(75, 23);
            this.btnDown.Text = "Down";
            this.btnDown.Click += new System.EventHandler(this.btnDown_OnClick);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(336, 244);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(420, 244);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // 
            // ScalesDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(507, 279);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.gridScale);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "ScalesDlg";
            this.Text = "Favourite scales";
            ((System.ComponentModel.ISupportInitialize)(this.gridScale)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

            }

        /// <summary>
        /// remove the selected row
        /// </summary>
        private void btnRemove_OnClick(object sender, EventArgs e)
            {
            if (gridScale.SelectedCells.Count == 0 || m_scales.Count < 2)
                return;
            int n = gridScale.SelectedCells[0].RowIndex;
            m_scales.RemoveAt(n);
            i_currRow = Math.Min(n, m_scales.Count - 1);
            }
        }
    }
