/*
 * Runs an editor over a bound list of favourite scales. The add, up and down buttons change
 * m_scales directly, then move the grid's current cell to follow the row. Selection changes enable
 * up, down and remove by row position and record the row in i_currRow. Blank cell values cancel
 * the edit, and a "2 Points" value is made read-only outside the first column. The constructor
 * stores the caller's BindingList reference, so edits land in the caller's list.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace OfficeRVT
    {
    public partial class ScalesDlg : Form
        {
        /// <summary>
        /// Row index last recorded by grid_OnSelectionChanged; it changes only while a cell is
        /// selected and the list is not empty.
        /// </summary>
        public Int32 i_currRow;
        /// <summary>
        /// Unit flag handed to every ScaleItem created by btnAdd_OnClick.
        /// </summary>
        public Boolean mb_metric;
        public BindingList<ScaleItem> m_scales;

        private System.Windows.Forms.DataGridView gridScale;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colScale;
        private System.Windows.Forms.DataGridViewTextBoxColumn colWPad;
        private System.Windows.Forms.DataGridViewTextBoxColumn colHPad;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.ComponentModel.IContainer components;

        public ScalesDlg(BindingList<ScaleItem> scales, Boolean b_metric)
            {
            try
                {
                // The list and unit flag are stored before InitializeComponent, so both are set
                // when the controls are built.
                m_scales = scales;
                mb_metric = b_metric;
                InitializeComponent();
                }
            catch
                {
                // If building the controls throws, the form is disposed before the exception is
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
        /// add an item after the selected row
        /// </summary>
        private void btnAdd_OnClick(object sender, EventArgs e)
            {
            String[] words;
            int i = 0;

            // Without a selected cell nothing is added. The first selected cell's row decides
            // where the item goes, and its column decides which cell gets focus.
            if (gridScale.SelectedCells.Count == 0)
                return;
            int n = gridScale.SelectedCells[0].RowIndex;
            int cell = gridScale.SelectedCells[0].ColumnIndex;

            // select a unique name
            ScaleItem item = null;
            // Names are scanned for "Unnamed Scale" with an optional number. A bare "Unnamed
            // Scale" lifts the next number to 2, and "Unnamed Scale 4" lifts it to 5. With no
            // match, i stays 0.
            foreach (var item_ in m_scales)
                {
                item = item_;

                words = item.str_name.Split(' ');
                if (words.Length < 2)
                    continue;
                if (words[0] != "Unnamed")
                    continue;
                if (words[1] != "Scale")
                    continue;
                if (i == 0)
                    i = 2;
                if (words.Length < 3)
                    continue;
                // A third word that is not an integer is skipped.
                Int32 k;
                if (!Int32.TryParse(words[2], out k))
                    continue;
                if (k >= i)
                    i = k + 1;
                }
            // Inserting at n puts the new item at the selected row's index and pushes the selected
            // item down; with row 2 selected, the new scale becomes row 2.
            m_scales.Insert(n, new ScaleItem(i, mb_metric));
            gridScale.CurrentCell = gridScale.Rows[n].Cells[cell];
            }

        /// <summary>
        /// move selcted row up
        /// </summary>
        private void btnUp_OnClick(object sender, EventArgs e)
            {
            ScaleItem item = null;
            if (gridScale.SelectedCells.Count == 0)
                return;
            int n = gridScale.SelectedCells[0].RowIndex;
            int cell = gridScale.SelectedCells[0].ColumnIndex;

            // Removing the item and reinserting it at n - 1 swaps it with the row above, so row 3
            // becomes row 2. Row 0 relies on the up button being disabled by
            // grid_OnSelectionChanged.
            item = m_scales[n];
            m_scales.RemoveAt(n);
            m_scales.Insert(n - 1, item);
            gridScale.CurrentCell = gridScale.Rows[n - 1].Cells[cell];
            }

        /// <summary>
        /// move selceted row down
        /// </summary>
        private void btnDown_OnClick(object sender, EventArgs e)
            {
            ScaleItem item = null;
            if (gridScale.SelectedCells.Count == 0)
                return;
            int n = gridScale.SelectedCells[0].RowIndex;
            int cell = gridScale.SelectedCells[0].ColumnIndex;

            // Reinserting at n + 1 swaps the item with the row below. The last row relies on the
            // down button being disabled for it.
            item = m_scales[n];
            m_scales.RemoveAt(n);
            m_scales.Insert(n + 1, item);
            gridScale.CurrentCell = gridScale.Rows[n + 1].Cells[cell];
            }


        /// <summary>
        /// sets format restrictions for Origin column
        /// </summary>
        private void grid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
            {
            DataGridView grid = sender as DataGridView;
            // Only columns after the first are checked; an editing box holding "2 Points" becomes
            // read-only so that text can't be typed over. A reused box is made editable first.
            var box = e.Control as TextBox;
            if (box != null)
                box.ReadOnly = false;
            if (grid.CurrentCell.ColumnIndex > 0)
                {
                if (box != null && box.Text == "2 Points")
                    {
                    box.ReadOnly = true;
                    }
                }
            }

        /// <summary>
        /// called when the selection changes - used to enable or disable options
        /// </summary>
        private void grid_OnSelectionChanged(object sender, EventArgs e)
            {
            System.Diagnostics.Debug.Print("GridScaleSelChanged");
            if (gridScale.SelectedCells.Count == 0)
                return;
            int n = gridScale.SelectedCells[0].RowIndex;
            int cnt = m_scales.Count;
            if (cnt == 0)
                return;
            System.Diagnostics.Debug.Print("GridScaleSelChanged " + n);

            // Up is enabled unless the first row is selected, down unless the last, and remove
            // only while more than one scale remains. With 3 scales and row 2 selected, up and
            // remove are on and down is off.
            btnUp.Enabled = (n > 0) ? true : false;
            btnDown.Enabled = (n < cnt - 1) ? true : false;
            btnRemove.Enabled = (cnt > 1) ? true : false;
            i_currRow = n;
            }

        /// <summary>
        /// validate the new value in name or scale column by checking it is not null
        /// this prevents validation problems later
        /// </summary>
        private void grid_OnCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
            {
            DataGridView grid = sender as DataGridView;
            String headerText = grid.Columns[e.ColumnIndex].HeaderText;
            System.Diagnostics.Debug.Print("Validation " + grid.Name);

            // A blank or whitespace value cancels the edit and discards the typed text, so no
            // empty value is committed.
            if (String.IsNullOrWhiteSpace(e.FormattedValue.ToString()))
                {
                grid.CancelEdit();
                e.Cancel = true;
                }
            }

        /// <summary>
        /// need to clear the red / error text when edit has been done
        /// </summary>
        private void grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
            {
            DataGridView grid = sender as DataGridView;
            grid.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = String.Empty;
            }




        }
    }
