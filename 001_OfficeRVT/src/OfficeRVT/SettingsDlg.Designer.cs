using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace OfficeRVT
{
    public partial class SettingsDlg : Form
    {
        private char decSeperator;
        private int i_currRow;
        private bool b_init;
        private bool b_loaded;
        private bool mb_metric;
        private bool mb_manage;
        private string str_units;
        private System.ComponentModel.BindingList<ScaleItem> m_scales;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Panel panelText;
        private System.Windows.Forms.Panel panelTextStyle;
        private System.Windows.Forms.Panel panelBorders;
        private System.Windows.Forms.Panel panelScale;
        private System.Windows.Forms.Panel panelPasting;
        private System.Windows.Forms.Panel panelPDF;
        private System.Windows.Forms.Panel panelExperimental;
        private System.Windows.Forms.Panel panelLinking;
        private System.Windows.Forms.Panel panelGraphics;
        private System.Windows.Forms.Panel panelUpdating;
        private System.Windows.Forms.TextBox txtTextStyles;
        private System.Windows.Forms.TextBox txtTextShift;
        private System.Windows.Forms.TextBox txtHeaderRows;
        private System.Windows.Forms.Label lblPasteSource;
        private System.Windows.Forms.Label lblRows;
        private System.Windows.Forms.Label lblBorder;
        private System.Windows.Forms.Label lblTextShift;
        private System.Windows.Forms.Label lblAfterTextShift;
        private System.Windows.Forms.Label lblTextSizeMap;
        private System.Windows.Forms.Label lblExcelPaste;
        private System.Windows.Forms.Label lblResolution;
        private System.Windows.Forms.Label lblRefType;
        private System.Windows.Forms.Label lblExperimental;
        private System.Windows.Forms.Label lblScale;
        private System.Windows.Forms.Label lblUnits1;
        private System.Windows.Forms.Label lblUnits2;
        private System.Windows.Forms.Label lblWPadding;
        private System.Windows.Forms.Label lblHPadding;
        private System.Windows.Forms.Label lblTxtStyle1;
        private System.Windows.Forms.Label lblTxtStyle2;
        private System.Windows.Forms.CheckBox tglRepeatHeader;
        private System.Windows.Forms.CheckBox tglSplitToColumns;
        private System.Windows.Forms.CheckBox tglUpdateAuto;
        private System.Windows.Forms.CheckBox tglLink;
        private System.Windows.Forms.CheckBox tglDiagonals;
        private System.Windows.Forms.CheckBox tglFill;
        private System.Windows.Forms.CheckBox tglTextColor;
        private System.Windows.Forms.CheckBox tglTextColorSpeedUp;
        private System.Windows.Forms.CheckBox tglSkipToolbox;
        private System.Windows.Forms.CheckBox tglTextSizeMap;
        private System.Windows.Forms.CheckBox tglSaveWordDoc;
        private System.Windows.Forms.CheckBox tglWidth;
        private System.Windows.Forms.CheckBox tglColSpacing;
        private System.Windows.Forms.CheckBox tglLeftAlign;
        private System.Windows.Forms.CheckBox tglPageBreaks;
        private System.Windows.Forms.CheckBox tglImportExcelShapes;
        private System.Windows.Forms.CheckBox tglDisableEditing;
        private System.Windows.Forms.CheckBox tglSuggestPadding;
        private System.Windows.Forms.GroupBox grpLinking;
        private System.Windows.Forms.GroupBox grpUpdating;
        private System.Windows.Forms.GroupBox grpMissingBookmark;
        private System.Windows.Forms.GroupBox grpFont;
        private System.Windows.Forms.RadioButton rbtnUpdateAuto;
        private System.Windows.Forms.RadioButton rbtnUpdateAsk;
        private System.Windows.Forms.RadioButton rbtnUpdateNever;
        private System.Windows.Forms.RadioButton rbtnFontSource;
        private System.Windows.Forms.RadioButton rbtnFontDefault;
        private System.Windows.Forms.RadioButton rbtnWholeFileAlways;
        private System.Windows.Forms.RadioButton rbtnWholeFileAsk;
        private System.Windows.Forms.RadioButton rbtnWholeFileNever;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnMatch;
        private System.Windows.Forms.ComboBox optPath;
        private System.Windows.Forms.ComboBox optBorder;
        private System.Windows.Forms.ComboBox optFont;
        private System.Windows.Forms.ComboBox optResolution;
        private System.Windows.Forms.ComboBox optRefType;
        private System.Windows.Forms.ComboBox optScale;
        private System.Windows.Forms.ComboBox optSplit;
        private System.Windows.Forms.ComboBox optTextStyles;
        private System.Windows.Forms.ComboBox optTextStyle1;
        private System.Windows.Forms.ComboBox optTextStyle2;
        private System.Windows.Forms.ComboBox optNetPath;
        private System.Windows.Forms.ComboBox optExcelPaste;
        private System.Windows.Forms.ComboBox optPasteSource;
        private System.Windows.Forms.Label lblTextStyles;
        private System.Windows.Forms.Label lblTextStylesNote;
        private System.Windows.Forms.Label lblNetPath;
        private System.Windows.Forms.Label lblPath;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileMenu;
        private System.Windows.Forms.ToolStripMenuItem helpMenu;
        private System.Windows.Forms.ToolStripMenuItem loadMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restoreFactoryDefaultsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveOnExitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manageMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contentsMenuItem;
        private System.Windows.Forms.Button btnDefine;
        private System.Windows.Forms.TextBox txtScale;
        private System.Windows.Forms.TextBox txtWPadding;
        private System.Windows.Forms.TextBox txtHPadding;
        private System.Windows.Forms.TextBox txtWidth;
        private System.Windows.Forms.TextBox txtColSpacing;
        private System.Windows.Forms.DataGridView gridMap;
        private System.Windows.Forms.DataGridViewTextBoxColumn col0;
        private System.Windows.Forms.DataGridViewTextBoxColumn col1;
        private System.Windows.Forms.DataGridViewTextBoxColumn col2;
        private System.Windows.Forms.DataGridViewTextBoxColumn col3;
        private System.Windows.Forms.DataGridViewTextBoxColumn col4;
        private System.Windows.Forms.DataGridViewTextBoxColumn col5;
        private System.Windows.Forms.DataGridViewTextBoxColumn col6;
        private System.Windows.Forms.DataGridViewTextBoxColumn col7;
        private System.Windows.Forms.DataGridViewTextBoxColumn col8;
        private System.Windows.Forms.DataGridViewTextBoxColumn col9;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public SettingsDlg(Boolean b_manage)
        {
            m_scales = new System.ComponentModel.BindingList<ScaleItem>();

            if (PeltaviaUtils.CachedDoc.DisplayUnitSystem == Autodesk.Revit.DB.DisplayUnit.METRIC) {
                mb_metric = true;
                str_units = "mm";
            } else {
                mb_metric = false;
                str_units = "inches";
            }
            mb_manage = b_manage;
            InitializeComponent();
            //
            // Get user's decimal separator. The value in the settings file is always an 
            // English decimal point for use by the Office programs.
            //
            System.Globalization.NumberFormatInfo numFormatInfo = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat;
            decSeperator = numFormatInfo.NumberDecimalSeparator[0];
            i_currRow = 0;
            b_init = false;
            b_loaded = false;
            SetValues();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void UpdateTextSizeMap(double d_scale)
        {
            int i;
            DataGridViewCell cell1 = null;

            for (i = 1; i < gridMap.Rows[0].Cells.Count; i++) {
                cell1 = gridMap.Rows[0].Cells[i];
                if (String.IsNullOrEmpty(cell1.Value.ToString()))
                    continue;
                double d2 = Convert.ToDouble(cell1.Value);
                gridMap.Rows[1].Cells[i].Value = d2 * d_scale;
            }
        }
        
        private void SynchGridFromMap(int i_scale)
        {
            int i;
            String str_value = null;
            Autodesk.Revit.DB.FormatOptions fmtopts1 = null;
            Autodesk.Revit.DB.FormatValueOptions fmtvalopts1 = null;
            Autodesk.Revit.DB.Units docu1 = null;
            //
            // For each scale, there is a dictionary of paper/text font size pairs.
            // These numbers in the dictionary are in decimal inches (for non-metric)
            // but we have to display them in either the design units or decimal mm 
            // (as Word/Excel wants them) for metric.
            //
            i = 1;
            // We need an object of type Units, of the imperial system. I tried getting 
            // the Units object from the doc, but it did not have formatting options by 
            // default, so the fractions were rendered wrong. Just build a new object.
            //
            docu1 = new Autodesk.Revit.DB.Units(Autodesk.Revit.DB.UnitSystem.Imperial);
            fmtvalopts1 = new Autodesk.Revit.DB.FormatValueOptions();
            fmtopts1 = new Autodesk.Revit.DB.FormatOptions(Autodesk.Revit.DB.UnitTypeId.FractionalInches);
            fmtopts1.Accuracy = 0.015625; // 1/64
            System.Diagnostics.Debug.Print("-----Synch GRID " + i_scale);
            fmtvalopts1.SetFormatOptions(fmtopts1);
            bool b_visible = (m_scales[i_scale].str_name != "2 Points");
            tglTextSizeMap.Visible = (b_visible);
            tglTextSizeMap.Checked = m_scales[i_scale].b_useMap;
            if ((m_scales[i_scale].b_useMap == true) && (b_visible == true)) {
                gridMap.Visible = (true);
            } else {
                gridMap.Visible = false;
            }
            foreach (KeyValuePair<double, double> pair in m_scales[i_scale].textSizeMap) {
                if (i >= gridMap.ColumnCount) {
                    break;
                }
                gridMap.Rows[0].Cells[i].Value = pair.Key;
                if (mb_metric) {
                    gridMap.Rows[1].Cells[i].Value = pair.Value;
                } else {
                    str_value = Autodesk.Revit.DB.UnitFormatUtils.Format(docu1, Autodesk.Revit.DB.SpecTypeId.Length, pair.Value / 12, true, fmtvalopts1);
                    // Remove any append character, eg. double-quotes since we're using the 
                    // Revit Format method to convert the inch value from the dictionary. 
                    if (Char.IsDigit(str_value, str_value.Length - 1) == false) {
                        str_value = str_value.Remove(str_value.Length - 1);
                    }
                    gridMap.Rows[1].Cells[i].Value = str_value;
                }
                i = i + 1;
            }
            while (i < gridMap.ColumnCount) {
                gridMap.Rows[0].Cells[i].Value = "";
                gridMap.Rows[1].Cells[i].Value = "";
                i = i + 1;
            } 
        }

        private void EnableDisableItems()
        {
            tglPageBreaks.Enabled = tglSplitToColumns.Checked;
            tglDisableEditing.Enabled = optExcelPaste.SelectedIndex == 0 ? true: false;
            tglRepeatHeader.Enabled = tglSplitToColumns.Checked;
            txtHeaderRows.Enabled = tglSplitToColumns.Checked && tglRepeatHeader.Checked;

            tglUpdateAuto.Enabled = tglLink.Checked;
            tglSaveWordDoc.Enabled = tglLink.Checked;
            tglTextColorSpeedUp.Enabled = tglTextColor.Checked;

            optPath.Enabled = tglLink.Checked;
            optNetPath.Enabled = tglLink.Checked && optPath.SelectedIndex == 0;
            tglDiagonals.Enabled = optBorder.SelectedIndex != 2;
            lblTxtStyle1.Enabled = (optTextStyles.SelectedIndex == 1);
            lblTxtStyle2.Enabled = (optTextStyles.SelectedIndex == 1);
            optTextStyle1.Enabled = (optTextStyles.SelectedIndex == 1);
            optTextStyle2.Enabled = (optTextStyles.SelectedIndex == 1);
        }

        private void Dlg_Resize(object sender, EventArgs e)
        {
        }

        private void Col_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox rtb = null;
            //
            // Allow a number, a control char, or the correct decimal separator for the current
            // culture. The setting is always saved as an English decimal '.'
            //
            if ((!Char.IsControl(e.KeyChar)) && (!Char.IsDigit(e.KeyChar)) && 
                (e.KeyChar != decSeperator) && (e.KeyChar != '/') && (e.KeyChar != ' ')) {
                e.Handled = true;
            }
            rtb = sender as TextBox;
            System.Diagnostics.Debug.Print("Parent: " + rtb.Parent.Name);
        }

        private void Num_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Text box is numeric only
            if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar)) {
                e.Handled = true;
            }
        }

        private void optionChanged(object sender, EventArgs e)
        {
            if (b_init == false) {
                EnableDisableItems();
            }
        }

        private void linkCheckChanged(object sender, EventArgs e)
        {
            if (b_init == false) {
                tglUpdateAuto.Checked = tglLink.Checked;
                tglSaveWordDoc.Checked = tglLink.Checked;
                EnableDisableItems();
            }
        }

        private void helpContentsMenu_Click(object sender, EventArgs e)
        {
            PeltaviaUtils.HelpContents();
        }

        private void helpAboutMenu_Click(object sender, EventArgs e)
        {
            PeltaviaUtils.HelpAbout();
        }

        private void helpManageMenu_Click(object sender, EventArgs e)
        {
            if (PeltaviaUtils.ManageLicense() != 0) {
                this.Close();
            }
        }

        private void saveOnExit_Click(object sender, EventArgs e)
        {
            RvtExport.ptcSettingsWriteAll();
            RvtExport.ptcSettingsWriteSaveOnExit(saveOnExitMenuItem.Checked);
        }

        private void grid_OnCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridView grid1 = null;
            double val;
            String str_hdr = null;

            grid1 = sender as DataGridView;
            str_hdr = grid1.Columns[e.ColumnIndex].HeaderText;
            System.Diagnostics.Debug.Print("Validation " + grid1.Name);
            if (String.IsNullOrWhiteSpace(e.FormattedValue.ToString()) == true)
                return;
            // Don't bother checking for Text Seize because the map will fail.
            if (e.ColumnIndex > 0) {
                val = this.ConvertStringToDouble(e.FormattedValue.ToString());
                if (val == 0 || val > 1000) {
                    grid1.CancelEdit();
                    e.Cancel = true;
                }
            }
        }

        void grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView grid1 = null;

            grid1 = sender as DataGridView;
            grid1.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = String.Empty;
        }

        private void OnLostFocus(object sender, EventArgs e)
        {
            SynchMapFromGrid(i_currRow);
        }

        private void OnLoad(object sender, EventArgs e)
        {
            System.Diagnostics.Debug.Print("Form load");
            SynchGridFromMap(i_currRow);
            b_init = false;
            b_loaded = true;
        }

        private void OnClick(object sender, EventArgs e)
        {
            ScalesDlg scales_dlg = new ScalesDlg(m_scales, mb_metric);
            scales_dlg.ShowDialog();
            //
            // Update the Scales drop-down with any changes they've made and 
            // the user may have chosen a different scale.
            //
            i_currRow = scales_dlg.i_currRow;
            scales_dlg.Dispose();
            optScale.Items.Clear();
            foreach (ScaleItem item in m_scales) {
                optScale.Items.Add(item.str_name);
            }
            optScale.SelectedIndex = i_currRow;
        }

        private void OnTextChanged(object sender, EventArgs e)
        {
            TextBox tb1 = null;
            double d_val;
            //
            // This is to handle two cases: (1) The user hand-edits any of the values
            // and hits OK; we always save and (2) the user loaded/imported a 
            // new Settings.json file, that may not have scale numbers for the current
            // document's scale.
            //
            tb1 = sender as TextBox;
            if (tb1 == txtScale) {
                System.Diagnostics.Debug.Print("txtScale");
                d_val = ConvertStringToDouble(tb1.Text);
                if (d_val == 0) {
                    tb1.Text = Convert.ToString(m_scales[i_currRow].d_scaleY);
                } else {
                    m_scales[i_currRow].d_scaleY = ConvertStringToDouble(tb1.Text);
                }
            }
            if (tb1 == txtHPadding) {
                System.Diagnostics.Debug.Print("txtHPadding");
                d_val = ConvertStringToDouble(tb1.Text);
                if (d_val == 0) {
                    tb1.Text = Convert.ToString(m_scales[i_currRow].d_paddingY);
                } else {
                    m_scales[i_currRow].d_paddingY = ConvertStringToDouble(tb1.Text);
                }
            }
            if (tb1 == txtWPadding) {
                d_val = ConvertStringToDouble(tb1.Text);
                if (d_val == 0) {
                    tb1.Text = Convert.ToString(m_scales[i_currRow].d_paddingX);
                } else {
                    m_scales[i_currRow].d_paddingX = ConvertStringToDouble(tb1.Text);
                }
            }
            if (tb1 == txtWidth) {
                System.Diagnostics.Debug.Print("txtWidth");
                m_scales[i_currRow].d_width = ConvertStringToDouble(tb1.Text);
            }
            if (tb1 == txtColSpacing) {
                System.Diagnostics.Debug.Print("txtColSpacing");
                m_scales[i_currRow].d_colSpacing = ConvertStringToDouble(tb1.Text);
            }
            if (tb1 == txtHeaderRows) {
                System.Diagnostics.Debug.Print("txtHeaderRows");
                d_val = ConvertStringToDouble(tb1.Text);
                if (d_val == 0) {
                    tb1.Text = "1";
                }
            }
        }
    }
}
