/*
 * Handles the paste options dialog. Public flags record which picks (origin, scale, columns) have
 * been made, and the flags are reset when the scale choice changes. The header-row box is kept at
 * a positive whole number. Each toggle or text change ends in EnableDisableItems.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;


using System.Security;

namespace OfficeRVT
    {
    public partial class PasteDlg : Form
        {
        public bool b_originPicked;
        public bool b_scalePicked;
        public bool b_columnPicked;
        public bool b_2points;
        public bool b_scaleInitialized;

        private unsafe RTF_SETTINGS* ps_currSet;
        private bool b_init;

        public unsafe PasteDlg()
            {
            try
                {
                b_originPicked = false;
                b_columnPicked = false;
                b_scaleInitialized = false;
                b_init = false;
                b_2points = false;

                InitializeComponent();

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

        private void splitToColumns_CheckedChanged(object sender, EventArgs e)
            {
            EnableDisableItems();
            }

        private void optScale_Changed(object sender, EventArgs e)
            {
            System.Diagnostics.Debug.Print("SelChanged " + this.optScale.Items[this.optScale.SelectedIndex]);

            // While b_init is true, selection changes leave every pick flag as it is.
            if (b_init == true)
                return;
            // Choosing "2 Points" clears a picked origin. Any other scale change still clears the
            // picked columns and the scale initialisation.
            if (this.optScale.Items[this.optScale.SelectedIndex].ToString() == "2 Points")
                {
                b_originPicked = false;
                }
            b_columnPicked = false;
            b_scaleInitialized = false;

            EnableDisableItems();

            }

        private void Num_KeyPress(object sender, KeyPressEventArgs e)
            {
            // Only control keys and digits pass, so the header-row count takes no sign or decimal
            // point.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
                {
                e.Handled = true;
                }
            }

        private void repeatHeader_CheckedChanged(object sender, EventArgs e)
            {
            EnableDisableItems();
            }

        private void headerRows_TextChanged(object sender, EventArgs e)
            {
            // An empty box or "0" is reset to "1", so at least one header row is always given;
            // deleting the only digit puts 1 back.
            if (String.IsNullOrEmpty(this.txtHeaderRows.Text) || this.txtHeaderRows.Text == "0")
                this.txtHeaderRows.Text = "1";
            EnableDisableItems();
            }

        /// <summary>
        /// Fills the dialog from a paste's options: the favourite scales of the document's unit
        /// system with the paste's (or the last used) one chosen.
        /// </summary>
        public unsafe void SetValues(RTF_SETTINGS* ps_set, bool b_origin)
            {
            ps_currSet = ps_set;
            b_init = true;
            this.optScale.Items.Clear();
            foreach (ScaleItem item in AddIn1.Scales)
                this.optScale.Items.Add(item.str_name);
            this.optScale.SelectedIndex = Math.Max(0, this.optScale.Items.IndexOf(new string(ps_set->str_scale)));
            this.tglSplitToColumns.Checked = ps_set->b_splitToColumns != 0;
            this.tglRepeatHeader.Checked = ps_set->b_repeatHeader != 0;
            this.txtHeaderRows.Text = Math.Max(1, ps_set->j_headerRows).ToString();
            this.tglAuto.Checked = ps_set->b_auto != 0;
            b_originPicked = b_origin;
            b_columnPicked = ps_set->j_numColumns > 0;
            b_init = false;
            EnableDisableItems();
            }

        public void EnableDisableItems()
            {
            b_2points = this.optScale.SelectedIndex >= 0 && this.optScale.Items[this.optScale.SelectedIndex].ToString() == "2 Points";
            this.tglRepeatHeader.Enabled = this.tglSplitToColumns.Checked;
            this.txtHeaderRows.Enabled = this.tglSplitToColumns.Checked && this.tglRepeatHeader.Checked;
            this.btnPickColumns.Enabled = this.tglSplitToColumns.Checked;
            this.btnPickWidth.Enabled = b_2points;
            this.btnFinish.Enabled = b_originPicked;
            this.btnRedraw.Enabled = b_originPicked;
            }

        /// <summary>
        /// Stores the options in ps_currSet and closes the dialog for the command to act on.
        /// </summary>
        private unsafe void CloseWith(DialogResult res)
            {
            PeltaviaUtils.StringToChar(ps_currSet->str_scale, this.optScale.Text);
            ps_currSet->b_splitToColumns = this.tglSplitToColumns.Checked ? 1 : 0;
            ps_currSet->b_repeatHeader = this.tglRepeatHeader.Checked ? 1 : 0;
            ps_currSet->j_headerRows = Convert.ToInt32(this.txtHeaderRows.Text);
            ps_currSet->b_auto = this.tglAuto.Checked ? 1 : 0;
            this.DialogResult = res;
            }

        private void btnOrigin_Click(object sender, EventArgs e)
            {
            CloseWith(DialogResult.Yes);
            }

        private void btnScale_Click(object sender, EventArgs e)
            {
            CloseWith(DialogResult.No);
            }

        /// <summary>
        /// Asks for the column widths in millimetres, comma separated.
        /// </summary>
        private unsafe void btnColumns_Click(object sender, EventArgs e)
            {
            List<string> widths = new List<string>();
            for (int i = 0; i < ps_currSet->j_numColumns; i++)
                widths.Add(ps_currSet->ad_columns[i].ToString(CultureInfo.InvariantCulture));
            string str = AskColumns(string.Join(",", widths));
            if (str == null)
                return;
            double d;
            List<double> cols = str.Split(',').Select(w => double.TryParse(w.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0).Where(w => w > 0).Take(RTF_SETTINGS.MAX_COLUMNS).ToList();
            ps_currSet->j_numColumns = cols.Count;
            for (int i = 0; i < cols.Count; i++)
                ps_currSet->ad_columns[i] = cols[i];
            b_columnPicked = cols.Count > 0;
            if (b_originPicked)
                CloseWith(DialogResult.Retry);
            else
                EnableDisableItems();
            }

        private static string AskColumns(string str_widths)
            {
            using (Form dlg = new Form())
                {
                TextBox txt = new TextBox { Left = 12, Top = 12, Width = 260, Text = str_widths };
                Button btnOK = new Button { Text = "OK", Left = 116, Top = 42, DialogResult = DialogResult.OK };
                Button btnCancel = new Button { Text = "Cancel", Left = 197, Top = 42, DialogResult = DialogResult.Cancel };
                dlg.Text = "Column widths (mm)";
                dlg.ClientSize = new System.Drawing.Size(284, 77);
                dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.Controls.AddRange(new Control[] { txt, btnOK, btnCancel });
                dlg.AcceptButton = btnOK;
                dlg.CancelButton = btnCancel;
                return dlg.ShowDialog() == DialogResult.OK ? txt.Text : null;
                }
            }

        private void btnRedraw_Click(object sender, EventArgs e)
            {
            CloseWith(DialogResult.Retry);
            }

        private void btnApply_Click(object sender, EventArgs e)
            {
            CloseWith(DialogResult.OK);
            }

        private void btnCancel_Click(object sender, EventArgs e)
            {
            CloseWith(DialogResult.Cancel);
            }

        private void tglAuto_CheckedChanged(object sender, EventArgs e)
            {
            EnableDisableItems();
            }

        private void btnOrigin_KeyDown(object sender, KeyEventArgs e)
            {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space)
                btnOrigin_Click(sender, e);
            }

        private void btnScale_KeyDown(object sender, KeyEventArgs e)
            {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space)
                btnScale_Click(sender, e);
            }

        private void btnColumns_KeyDown(object sender, KeyEventArgs e)
            {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space)
                btnColumns_Click(sender, e);
            }

        private void PasteDlg_KeyDown(object sender, KeyEventArgs e)
            {
            if (e.KeyCode == Keys.Escape)
                btnCancel_Click(sender, e);
            }
        }
    }
