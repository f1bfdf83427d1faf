/*
 * Builds the links dialog and carries its handlers: Fit shows a paste, Manage, Edit and Folder
 * open it or its source, Path moves the sources to another folder, Update draws the pastes again
 * from their sources, Check compares the sources with their times when pasted, Delete removes the
 * pastes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace OfficeRVT
{
    public partial class LinksDlg : Form
    {
        public LinksDlg()
        {
            try {
                InitializeComponent();
            } catch {
                Dispose();
                throw;
            }
            // -1 means no column is sorted yet.
            i_sortCol = -1;
            colNames = new List<String> { "Source", "Description", "Status" };
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listView1 = new System.Windows.Forms.ListView();
            this.SourceCol = new System.Windows.Forms.ColumnHeader();
            this.DescrCol = new System.Windows.Forms.ColumnHeader();
            this.StatusCol = new System.Windows.Forms.ColumnHeader();
            this.btnFit = new System.Windows.Forms.Button();
            this.btnManage = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnFolder = new System.Windows.Forms.Button();
            this.btnPath = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnCheck = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Location = new System.Drawing.Point(12, 12);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(660, 300);
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.SourceCol, this.DescrCol, this.StatusCol });
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnColumnClick);
            this.listView1.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.Col_Resize);
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.List_SelChanged);
            this.listView1.DoubleClick += new System.EventHandler(this.List_DoubleClick);
            this.listView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            // 
            // SourceCol
            // 
            this.SourceCol.Text = "Source";
            this.SourceCol.Width = 380;
            // 
            // DescrCol
            // 
            this.DescrCol.Text = "Description";
            this.DescrCol.Width = 180;
            // 
            // StatusCol
            // 
            this.StatusCol.Text = "Status";
            this.StatusCol.Width = 90;
            // 
            // btnFit
            // 
            this.btnFit.Location = new System.Drawing.Point(12, 324);
            this.btnFit.Name = "btnFit";
            this.btnFit.Size = new System.Drawing.Size(70, 23);
            this.btnFit.Text = "Fit";
            this.btnFit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnFit.Click += new System.EventHandler(this.btnFit_Click);
            // 
            // btnManage
            // 
            this.btnManage.Location = new System.Drawing.Point(86, 324);
            this.btnManage.Name = "btnManage";
            this.btnManage.Size = new System.Drawing.Size(70, 23);
            this.btnManage.Text = "Manage";
            this.btnManage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnManage.Click += new System.EventHandler(this.btnManage_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(160, 324);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(70, 23);
            this.btnEdit.Text = "Edit";
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnFolder
            // 
            this.btnFolder.Location = new System.Drawing.Point(234, 324);
            this.btnFolder.Name = "btnFolder";
            this.btnFolder.Size = new System.Drawing.Size(70, 23);
            this.btnFolder.Text = "Folder";
            this.btnFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnFolder.Click += new System.EventHandler(this.btnFolder_Click);
            // 
            // btnPath
            // 
            this.btnPath.Location = new System.Drawing.Point(308, 324);
            this.btnPath.Name = "btnPath";
            this.btnPath.Size = new System.Drawing.Size(70, 23);
            this.btnPath.Text = "Path";
            this.btnPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnPath.Click += new System.EventHandler(this.btnPath_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(382, 324);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(70, 23);
            this.btnUpdate.Text = "Update";
            this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnCheck
            // 
            this.btnCheck.Location = new System.Drawing.Point(456, 324);
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new System.Drawing.Size(70, 23);
            this.btnCheck.Text = "Check";
            this.btnCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(530, 324);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(70, 23);
            this.btnDelete.Text = "Delete";
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(604, 324);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(70, 23);
            this.btnClose.Text = "Close";
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // LinksDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 359);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnCheck);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnPath);
            this.Controls.Add(this.btnFolder);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnManage);
            this.Controls.Add(this.btnFit);
            this.Controls.Add(this.listView1);
            this.Name = "LinksDlg";
            this.Text = "Links";
            this.Resize += new System.EventHandler(this.Dlg_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public void SetStatus(int index, string status)
        {
            // The status is kept on the row's LinkItem as well as in the third column; anything
            // other than "OK" is shown in red.
            ListViewItem lvi1 = listView1.Items[index];
            ((LinkItem)lvi1.Tag).status = status;
            lvi1.SubItems[2].Text = status;
            lvi1.SubItems[2].ForeColor = (status == "OK") ? System.Drawing.Color.Black : System.Drawing.Color.Red;
        }

        private LinkItem SelectedLink(int _i)
        {
            // The index counts within the selection and not within the whole list.
            return (LinkItem)listView1.SelectedItems[_i].Tag;
        }

        private void btnFit_Click(object sender, EventArgs e)
        {
            // The group and all its members are shown.
            m_uidoc.ShowElements(SelectedLink(0).ids);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            LinksCmd.OpenSource(SelectedLink(0), false);
        }

        private void btnFolder_Click(object sender, EventArgs e)
        {
            LinksCmd.OpenSource(SelectedLink(0), true);
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            int _i, count;

            // Stops a second Update from starting while one is running.
            if (b_updateInProgress) {
                return;
            }
            b_updateInProgress = true;
            count = listView1.SelectedIndices.Count;
            // The progress dialog is opened only for several pastes; DrawTable reuses it instead
            // of opening its own.
            if (count > 1) {
                PeltaviaUtils.ProgressDlg = new ProgressDlg(count);
            }
            try {
                for (_i = 0; _i < count; _i++) {
                    // UpdatePaste refreshes the link's ids and details, which the next line shows.
                    SetStatus(listView1.SelectedIndices[_i], AddIn1.UpdatePaste(m_uidoc.Document, SelectedLink(_i)));
                    listView1.SelectedItems[_i].SubItems[1].Text = SelectedLink(_i).details;
                    if (PeltaviaUtils.ProgressDlg != null) {
                        PeltaviaUtils.ProgressDlg.Increment();
                        // Cancelling skips the remaining pastes; the ones already updated stay
                        // committed.
                        if (PeltaviaUtils.ProgressDlg.b_cancelled) {
                            break;
                        }
                    }
                }
            } finally {
                // Closed even after an exception, and the shared reference is cleared so later
                // tables open their own progress.
                if (PeltaviaUtils.ProgressDlg != null) {
                    PeltaviaUtils.ProgressDlg.Close();
                    PeltaviaUtils.ProgressDlg = null;
                }
                b_updateInProgress = false;
            }
        }

        private void btnCheck_Click(object sender, EventArgs e)
        {
            for (int _i = 0; _i < listView1.SelectedIndices.Count; _i++) {
                SetStatus(listView1.SelectedIndices[_i], AddIn1.CheckPaste(m_uidoc.Document, SelectedLink(_i)));
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // All the selected pastes are deleted in one transaction.
            Transaction t = new Transaction(m_uidoc.Document, "OfficeRVT Delete");
            t.Start();
            // Removing a row shrinks the selection, so the first selected item is taken each time.
            while (listView1.SelectedItems.Count > 0) {
                LinkItem aLink = SelectedLink(0);
                // Deleting the group removes its members too, and b_deleted marks the LinkItem for
                // whoever reads the list afterwards.
                m_uidoc.Document.Delete(aLink.ids[0]);
                aLink.b_deleted = true;
                listView1.Items.Remove(listView1.SelectedItems[0]);
            }
            t.Commit();
            EnableDisableItems();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
