/*
 * Handles the paste options dialog. Public flags record which picks (origin, scale, columns) have
 * been made, and the flags are reset when the scale choice changes. The header-row box is kept at
 * a positive whole number. Each toggle or text change ends in EnableDisableItems.
 */
using System;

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

        protected override void Dispose(bool buggerThis)
            {
            try
                {
                if (buggerThis == true)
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
                base.Dispose(buggerThis);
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

        }
    }
