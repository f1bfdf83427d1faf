/*
 * Backs a Windows Forms dialog for placing PDF pages. It filters keystrokes in its numeric boxes,
 * keeps the scale box from staying empty, and shortens the source label to fit once the form is
 * shown. Every change handler ends in EnableDisableItems. Callers read the two-point toggle
 * through Get2Points. The decimal separator is read once from the current culture in the
 * constructor, so the typing rules follow the user's regional settings.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace OfficeRVT
    {
    public partial class PDFDlg : Form
        {
        private System.Windows.Forms.ComboBox optResolution;
        private System.Windows.Forms.ComboBox optRefType;
        private System.Windows.Forms.TextBox txtSource;
        private System.Windows.Forms.TextBox txtPages;
        private System.Windows.Forms.TextBox txtScale;
        private System.Windows.Forms.Button btnSelect;
        private System.Windows.Forms.Button btnPickOrigin;
        private System.Windows.Forms.Button btnPickScale;
        private System.Windows.Forms.Button btnRedraw;
        private System.Windows.Forms.Button btnFinish;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox tgl2Points;

        private System.Windows.Forms.Label lblSource;
        private System.Windows.Forms.Label lblPages;
        private System.Windows.Forms.Label lblResolution;
        private System.Windows.Forms.Label lblRefType;
        private System.Windows.Forms.Label lblScale;
        private System.Windows.Forms.ToolTip toolTip;
        private System.ComponentModel.IContainer components;

        private unsafe RTF_SETTINGS* ps_currSet;
        /// <summary>
        /// First character of the culture's decimal separator, for example '.' under en-US or ','
        /// under de-DE, which Num_KeyPress accepts alongside digits.
        /// </summary>
        private char decSeperator;
        bool b_init;
        public Boolean b_originPicked;

        public unsafe PDFDlg()
            {
            try
                {
                b_originPicked = false;
                b_init = false;

                InitializeComponent();

                NumberFormatInfo format = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat;
                decSeperator = format.NumberDecimalSeparator[0];


                }
            catch
                {
                // If InitializeComponent throws, the half-built form is disposed before the
                // exception is rethrown, so controls already created are released.
                Dispose();
                throw;
                }


            }

        public bool Get2Points()
            {
            return tgl2Points.Checked;
            }


        protected override void Dispose(bool disposing)
            {
            // The finally block makes base.Dispose run even when disposing components throws.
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

        protected void Num_KeyPress(object sender, KeyPressEventArgs e)
            {
            TextBox txt = sender as TextBox;
            // Control keys such as Backspace, digits and the decimal separator pass in every
            // numeric box; the page box also takes ',' and '-' so lists like "1,3-5" can be typed.
            // Under a culture whose separator is ',' that key passes everywhere.
            if (char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar) || e.KeyChar == this.decSeperator)
                { /* allow */}
            else if (txt == txtPages && (e.KeyChar == ',' || e.KeyChar == '-'))
                { /* allow */}
            else
                {
                // Setting Handled drops the key before the text box inserts it.
                e.Handled = true;
                }
            }

        protected void OnSomethingChanged(object sender, EventArgs e)
            {
            EnableDisableItems();
            }

        protected void OnScaleChanged(object sender, EventArgs e)
            {
            // An emptied scale box is refilled with "1", so it never stays blank.
            if (string.IsNullOrEmpty(txtScale.Text))
                {
                txtScale.Text = "1";
                }
            EnableDisableItems();
            }

        protected string GetCompactedString(string stringToCompact, Font font, Size maxSize)
            {
            // Get a copy of the string so as not to change the original one
            string stringToDisplay = string.Copy(stringToCompact);

            // 15 pixels are held back as a margin, so a 300-pixel-wide label is measured against
            // 285.
            maxSize.Width -= 15;
            // PathEllipsis cuts characters from the middle of a path and keeps its start and last
            // segment. The copy, not the caller's string, is what gets measured and returned.
            TextFormatFlags flags = TextFormatFlags.PathEllipsis | TextFormatFlags.ModifyString;

            // Check to see if the string is too big
            Size size = TextRenderer.MeasureText(stringToDisplay, font, maxSize, flags);

            // Return the now correctly sized string, which ends at the terminator that ModifyString writes
            return stringToDisplay.Split('\0')[0];
            }

        /// <summary>
        /// Runs once the form is visible and the label has its laid-out client size, then replaces
        /// the label text with its compacted form.
        /// </summary>
        protected void OnShown(object sender, EventArgs e)
            {
            Size sizeSource = lblSource.ClientSize;  // not really correct (for instance, it includes the label border)
            lblSource.Text = GetCompactedString(lblSource.Text, lblSource.Font, sizeSource);
            }



        }
    }
