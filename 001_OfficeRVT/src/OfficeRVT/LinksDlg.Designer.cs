using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace OfficeRVT
{
    public partial class LinksDlg : Form
    {
        private System.Windows.Forms.Button btnFit;
        private System.Windows.Forms.Button btnManage;
        private System.Windows.Forms.Button btnEdit;

        private System.Windows.Forms.Button btnFolder;
        private System.Windows.Forms.Button btnPath;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Button btnCheck;
        private System.Windows.Forms.Button btnDelete;

        private ListView listView1;
        private System.Windows.Forms.ColumnHeader SourceCol;
        private System.Windows.Forms.ColumnHeader DescrCol;
        private System.Windows.Forms.ColumnHeader StatusCol;
        private Button btnClose;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private UIDocument m_uidoc;     // Need this to open the manage window.
        private List<LinkItem> m_list;
        public void SetValues(UIDocument uidoc, List<LinkItem> list)
        {
            int i;
            ListViewItem lvi1 = null;
            
            i = 0;
            if (uidoc != null) {
                m_uidoc = uidoc;
            }
            //
            // We could use ListView.AddRange, but I like building the object on the fly
            // Remove zombie links.
            //
            if (list != null) {
                m_list = list;
            }
            while (i < m_list.Count) {
                if (m_list[i].b_deleted == true) {
                    m_list.RemoveAt(i);
                    continue;
                }
                lvi1 = new ListViewItem(m_list[i].source);
                lvi1.SubItems.Add(m_list[i].details);
                lvi1.SubItems.Add(m_list[i].status);
                lvi1.Tag = m_list[i];
                lvi1.UseItemStyleForSubItems = false;
                listView1.Items.Add(lvi1);
                SetStatus(i, m_list[i].status);
                if (i == 0) {
                    lvi1.Selected = (true);
                }
                i++;
            }
            EnableDisableItems();
            //
            // In case the controls are at the bottom, the Resize event 
            // won't have fired yet.
            //
            Dlg_Resize(null, null);
        }

        private void EnableDisableItems()
        {
            int count;
            LinkItem aLink = null;
            bool url;

            url = false;
            count = listView1.SelectedIndices.Count;
            btnDelete.Enabled = (count > 0) ? true : false;
            btnFit.Enabled = (count == 1) ? true : false;
            btnCheck.Enabled = (count > 0) ? true : false;
            btnUpdate.Enabled = (count > 0) ? true : false;
            btnEdit.Enabled = (count == 1) ? true : false;
            btnManage.Enabled = (count == 1) ? true : false;
            //
            // These two only apply to a single selection.
            //
            if (count == 1) {
                aLink = (LinkItem)listView1.SelectedItems[0].Tag;
                url = aLink.source.StartsWith("pw:");
            }
            btnFolder.Enabled = (count == 1 && !url) ? true : false;
        }

        private void List_DoubleClick(object sender, EventArgs e)
        {
            System.Diagnostics.Debug.Print("Double click " + listView1.SelectedIndices.Count);
        }

        private void List_SelChanged(object sender, EventArgs e)
        {
            System.Diagnostics.Debug.Print("Sel Changed " + listView1.SelectedIndices.Count);
            EnableDisableItems();
        }

        private void btnManage_Click(object sender, EventArgs e)
        {
            int index;
            LinkItem aLink = null;

            if (listView1.SelectedIndices.Count != 1) {
                return;
            }
            if (PeltaviaUtils.currLink != null) {
                // Don't mess up the manage window if they clicked too fast.
                return;
            } 
                index = listView1.SelectedIndices[0];
            aLink = (LinkItem)listView1.SelectedItems[0].Tag;
            PeltaviaUtils.currLink = aLink;
            AddIn1.ExternalManage(m_uidoc, aLink.ids[0], false);
            //
            // Note that ExternalManage runs as a modal dialog, so on return the below is run.
            //
            listView1.Items[index].Text = PeltaviaUtils.currLink.source;
            listView1.Items[index].SubItems[1].Text = PeltaviaUtils.currLink.details;
            SetStatus(index, PeltaviaUtils.currLink.status);
            //
            // If the list is currently sorted, re-order it after the change.
            //
            if (i_sortCol != -1) {
                listView1.Sort();
            }
            PeltaviaUtils.currLink = null;
        }

        private void btnPath_Click(object sender, EventArgs e)
        {
            int _i, count;
            LinkItem aLink = null;
            String str_shortPath;

            count = listView1.SelectedIndices.Count;
            listView1.Enabled = false;
            //
            // We don't actually need a loop to change each embedded path.
            //
            str_shortPath = null;
            _i = 0;
            while (_i < count) {
                int index = listView1.SelectedIndices[_i];
                aLink = (LinkItem)listView1.SelectedItems[_i].Tag;
                if (_i == 0) {
                    str_shortPath = aLink.resolvedPath;
                }
                _i++;
            }
            PathDlg dlg = new PathDlg(String.IsNullOrEmpty(str_shortPath) ? "" : System.IO.Path.GetDirectoryName(str_shortPath));
            if (dlg.ShowDialog() == DialogResult.OK && dlg.str_newPath != "") {
                for (_i = 0; _i < count; _i++) {
                    aLink = (LinkItem)listView1.SelectedItems[_i].Tag;
                    if (String.IsNullOrEmpty(aLink.resolvedPath)) {
                        continue;
                    }
                    AddIn1.SetPath(m_uidoc.Document, aLink, System.IO.Path.Combine(dlg.str_newPath, System.IO.Path.GetFileName(aLink.resolvedPath)), dlg.b_update);
                    listView1.SelectedItems[_i].Text = aLink.source;
                    listView1.SelectedItems[_i].SubItems[1].Text = aLink.details;
                    SetStatus(listView1.SelectedIndices[_i], aLink.status);
                }
            }
            dlg.Dispose();
            listView1.Enabled = true;
        }

        private void Dlg_Resize(object sender, EventArgs e)
        {
            Size scr1 = this.ClientSize;
            SourceCol.Width = scr1.Width - DescrCol.Width - StatusCol.Width - btnFit.Left * 2 - 4;
        }

        private void Col_Resize(object sender, ColumnWidthChangedEventArgs e)
        {
            if (e.ColumnIndex == 0) {
                Size scr1 = this.ClientSize;
                DescrCol.Width = scr1.Width - SourceCol.Width - StatusCol.Width - btnFit.Left * 2 - 4;
            }
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control == true && e.KeyCode == Keys.A)
            {
                foreach (ListViewItem item in listView1.Items)
                {
                    item.Selected = (true);
                }
            }
        }

        private List<String> colNames;
        private int i_sortCol;
        private SortOrder j_sortOrder;

        private void OnColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == i_sortCol) {
                if (j_sortOrder == SortOrder.Ascending) {
                    j_sortOrder = SortOrder.Descending;
                    listView1.Columns[i_sortCol].Text = colNames[i_sortCol] + " " + "˅";
                } else {
                    j_sortOrder = SortOrder.Ascending;
                    listView1.Columns[i_sortCol].Text = colNames[i_sortCol] + " " + "˄";
                }
            } else {
                if (i_sortCol != -1) {
                    listView1.Columns[i_sortCol].Text = colNames[i_sortCol];
                }
                i_sortCol = e.Column;
                j_sortOrder = SortOrder.Ascending;
                listView1.Columns[i_sortCol].Text = colNames[i_sortCol] + " " + "˄";
            }
            // Create and assign comparison object
            listView1.ListViewItemSorter = new ListViewItemComparer(e.Column, j_sortOrder);
        }

        private Boolean b_updateInProgress;
    }
}
