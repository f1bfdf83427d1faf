/*
 * Builds in code a dialog that shows the current links folder, takes a new one and offers to
 * update existing pastes. Apply and Cancel close it with OK or Cancel as the dialog result. The
 * path given to the constructor fills the current-path box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace OfficeRVT
    {
    public class PathDlg : Form
        {
        private System.Windows.Forms.TextBox txtFrom;
        private System.Windows.Forms.TextBox txtTo;
        private System.Windows.Forms.Button btnFrom;
        private System.Windows.Forms.Button btnTo;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCancel;

        private System.Windows.Forms.Label lblFrom;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.CheckBox tglUpdate;
        private System.ComponentModel.IContainer components;

        public PathDlg(string path)
            {
            try
                {
                InitializeComponent(path);

                }
            catch
                {
                // A failing InitializeComponent disposes the form before the exception is
                // rethrown.
                Dispose();
                throw;
                }
            }

        protected override void Dispose(bool disposing)
            {
            try
                {
                if (disposing == true)
                    {
                    // Release the files held by components resources
                    if (components != null)
                        {
                        components.Dispose();
                        }
                    }
                }
            finally
                {
                base.Dispose(disposing);
                }
            }

        /// <summary>
        /// Positions and sizes are fixed pixel values scaled by font through AutoScaleMode.Font.
        /// ControlBox false removes the title-bar buttons, leaving Apply and Cancel to close the
        /// dialog.
        /// </summary>
        protected void InitializeComponent(string path)
            {
            this.txtFrom = new System.Windows.Forms.TextBox();
            this.txtTo = new System.Windows.Forms.TextBox();
            this.btnFrom = new System.Windows.Forms.Button();
            this.btnTo = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblFrom = new System.Windows.Forms.Label();
            this.lblTo = new System.Windows.Forms.Label();
            this.tglUpdate = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // txtFrom
            // 
            this.txtFrom.Location = new System.Drawing.Point(72, 12);
            this.txtFrom.Name = "txtFrom";
            this.txtFrom.Size = new System.Drawing.Size(259, 20);
            this.txtFrom.TabIndex = 0;
            this.txtFrom.Text = path;
            // 
            // txtTo
            // 
            this.txtTo.Location = new System.Drawing.Point(72, 39);
            this.txtTo.Name = "txtTo";
            this.txtTo.Size = new System.Drawing.Size(259, 20);
            this.txtTo.TabIndex = 1;
            // 
            // btnFrom
            // 
            this.btnFrom.Location = new System.Drawing.Point(337, 10);
            this.btnFrom.Name = "btnFrom";
            this.btnFrom.Size = new System.Drawing.Size(75, 23);
            this.btnFrom.TabIndex = 2;
            this.btnFrom.Text = "Select...";
            this.btnFrom.UseVisualStyleBackColor = true;
            this.btnFrom.Click += new System.EventHandler(this.btnFrom_Click);
            // 
            // btnTo
            // 
            this.btnTo.Location = new System.Drawing.Point(337, 37);
            this.btnTo.Name = "btnTo";
            this.btnTo.Size = new System.Drawing.Size(75, 23);
            this.btnTo.TabIndex = 3;
            this.btnTo.Text = "Select...";
            this.btnTo.UseVisualStyleBackColor = true;
            this.btnTo.Click += new System.EventHandler(this.btnTo_Click);
            // 
            // btnApply
            // 
            this.btnApply.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnApply.Location = new System.Drawing.Point(72, 91);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 4;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(256, 91);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lblFrom
            // 
            this.lblFrom.AutoSize = true;
            this.lblFrom.Location = new System.Drawing.Point(1, 15);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(65, 13);
            this.lblFrom.TabIndex = 6;
            this.lblFrom.Text = "Current path";
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(12, 42);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(53, 13);
            this.lblTo.TabIndex = 7;
            this.lblTo.Text = "New path";
            // 
            // tglUpdate
            // 
            this.tglUpdate.AutoSize = true;
            this.tglUpdate.Location = new System.Drawing.Point(72, 65);
            this.tglUpdate.Name = "tglUpdate";
            this.tglUpdate.Size = new System.Drawing.Size(195, 17);
            this.tglUpdate.TabIndex = 8;
            this.tglUpdate.Text = "Update pastes when changing path";
            this.tglUpdate.UseVisualStyleBackColor = true;
            // 
            // PathDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 124);
            this.ControlBox = false;
            this.Controls.Add(this.tglUpdate);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.lblFrom);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnTo);
            this.Controls.Add(this.btnFrom);
            this.Controls.Add(this.txtTo);
            this.Controls.Add(this.txtFrom);
            this.Name = "PathDlg";
            this.Text = "Change links path";
            this.ResumeLayout(false);
            this.PerformLayout();

            }

        /// <summary>
        /// Fills the current-path box from a folder browser that starts at the folder typed in it.
        /// </summary>
        private void btnFrom_Click(object sender, EventArgs e)
            {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.SelectedPath = this.txtFrom.Text;
            if (fbd.ShowDialog() == DialogResult.OK)
                this.txtFrom.Text = fbd.SelectedPath;
            fbd.Dispose();
            }

        /// <summary>
        /// Fills the new-path box from a folder browser.
        /// </summary>
        private void btnTo_Click(object sender, EventArgs e)
            {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.SelectedPath = this.txtTo.Text;
            if (fbd.ShowDialog() == DialogResult.OK)
                this.txtTo.Text = fbd.SelectedPath;
            fbd.Dispose();
            }

        public string str_newPath
            {
            get { return this.txtTo.Text; }
            }

        public bool b_update
            {
            get { return this.tglUpdate.Checked; }
            }

        }
    }
