/*
 * Builds the settings dialog and moves the settings in and out of it: the favourite scales of the
 * document's unit system (copies, so that Cancel drops every edit) and the options of
 * RvtExport.ps_settings. Map values are read back with the user's decimal separator, and imperial
 * ones also as fractions of an inch such as "3/32" or "1 1/2".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace OfficeRVT
{
    public partial class SettingsDlg
    {
        /// <summary>
        /// Creates every control, places it at fixed pixel positions and wires its events. The
        /// scale controls and the grid sit inside panelScale, and the other controls sit directly
        /// on the form. Layout stays suspended until all controls are added, and the grid's
        /// BeginInit/EndInit pair brackets its setup. Cancel is the CancelButton and carries
        /// DialogResult.Cancel, so it closes the dialog without writing anything. OK instead runs
        /// btnOK_Click, which sets the result itself.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.saveOnExitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.contentsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelScale = new System.Windows.Forms.Panel();
            this.lblScale = new System.Windows.Forms.Label();
            this.optScale = new System.Windows.Forms.ComboBox();
            this.btnDefine = new System.Windows.Forms.Button();
            this.txtScale = new System.Windows.Forms.TextBox();
            this.lblWPadding = new System.Windows.Forms.Label();
            this.txtWPadding = new System.Windows.Forms.TextBox();
            this.lblHPadding = new System.Windows.Forms.Label();
            this.txtHPadding = new System.Windows.Forms.TextBox();
            this.tglWidth = new System.Windows.Forms.CheckBox();
            this.txtWidth = new System.Windows.Forms.TextBox();
            this.lblUnits1 = new System.Windows.Forms.Label();
            this.tglColSpacing = new System.Windows.Forms.CheckBox();
            this.txtColSpacing = new System.Windows.Forms.TextBox();
            this.lblUnits2 = new System.Windows.Forms.Label();
            this.tglTextSizeMap = new System.Windows.Forms.CheckBox();
            this.gridMap = new System.Windows.Forms.DataGridView();
            this.col0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tglSplitToColumns = new System.Windows.Forms.CheckBox();
            this.tglPageBreaks = new System.Windows.Forms.CheckBox();
            this.tglRepeatHeader = new System.Windows.Forms.CheckBox();
            this.txtHeaderRows = new System.Windows.Forms.TextBox();
            this.lblExcelPaste = new System.Windows.Forms.Label();
            this.optExcelPaste = new System.Windows.Forms.ComboBox();
            this.tglDisableEditing = new System.Windows.Forms.CheckBox();
            this.lblBorder = new System.Windows.Forms.Label();
            this.optBorder = new System.Windows.Forms.ComboBox();
            this.tglDiagonals = new System.Windows.Forms.CheckBox();
            this.tglTextColor = new System.Windows.Forms.CheckBox();
            this.tglTextColorSpeedUp = new System.Windows.Forms.CheckBox();
            this.lblTextStyles = new System.Windows.Forms.Label();
            this.optTextStyles = new System.Windows.Forms.ComboBox();
            this.lblTxtStyle1 = new System.Windows.Forms.Label();
            this.optTextStyle1 = new System.Windows.Forms.ComboBox();
            this.lblTxtStyle2 = new System.Windows.Forms.Label();
            this.optTextStyle2 = new System.Windows.Forms.ComboBox();
            this.tglLink = new System.Windows.Forms.CheckBox();
            this.tglUpdateAuto = new System.Windows.Forms.CheckBox();
            this.tglSaveWordDoc = new System.Windows.Forms.CheckBox();
            this.lblPath = new System.Windows.Forms.Label();
            this.optPath = new System.Windows.Forms.ComboBox();
            this.lblNetPath = new System.Windows.Forms.Label();
            this.optNetPath = new System.Windows.Forms.ComboBox();
            this.lblResolution = new System.Windows.Forms.Label();
            this.optResolution = new System.Windows.Forms.ComboBox();
            this.lblRefType = new System.Windows.Forms.Label();
            this.optRefType = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            System.Windows.Forms.Label lblScaleY = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.gridMap)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(590, 24);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.fileMenu, this.helpMenu });
            // 
            // fileMenu
            // 
            this.fileMenu.Name = "fileMenu";
            this.fileMenu.Text = "&File";
            this.fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.saveOnExitMenuItem });
            // 
            // saveOnExitMenuItem
            // 
            this.saveOnExitMenuItem.Name = "saveOnExitMenuItem";
            this.saveOnExitMenuItem.Text = "Save on exit";
            this.saveOnExitMenuItem.CheckOnClick = true;
            this.saveOnExitMenuItem.Click += new System.EventHandler(this.saveOnExit_Click);
            // 
            // helpMenu
            // 
            this.helpMenu.Name = "helpMenu";
            this.helpMenu.Text = "&Help";
            this.helpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.contentsMenuItem, this.aboutMenuItem, this.manageMenuItem });
            // 
            // contentsMenuItem
            // 
            this.contentsMenuItem.Name = "contentsMenuItem";
            this.contentsMenuItem.Text = "Contents";
            this.contentsMenuItem.Click += new System.EventHandler(this.helpContentsMenu_Click);
            // 
            // aboutMenuItem
            // 
            this.aboutMenuItem.Name = "aboutMenuItem";
            this.aboutMenuItem.Text = "About";
            this.aboutMenuItem.Click += new System.EventHandler(this.helpAboutMenu_Click);
            // 
            // manageMenuItem
            // 
            this.manageMenuItem.Name = "manageMenuItem";
            this.manageMenuItem.Text = "Manage licence...";
            this.manageMenuItem.Click += new System.EventHandler(this.helpManageMenu_Click);
            // 
            // panelScale
            // 
            this.panelScale.Location = new System.Drawing.Point(12, 30);
            this.panelScale.Name = "panelScale";
            this.panelScale.Size = new System.Drawing.Size(566, 196);
            this.panelScale.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelScale.Controls.Add(this.lblScale);
            this.panelScale.Controls.Add(this.optScale);
            this.panelScale.Controls.Add(this.btnDefine);
            this.panelScale.Controls.Add(this.txtScale);
            this.panelScale.Controls.Add(this.lblWPadding);
            this.panelScale.Controls.Add(this.txtWPadding);
            this.panelScale.Controls.Add(this.lblHPadding);
            this.panelScale.Controls.Add(this.txtHPadding);
            this.panelScale.Controls.Add(this.tglWidth);
            this.panelScale.Controls.Add(this.txtWidth);
            this.panelScale.Controls.Add(this.lblUnits1);
            this.panelScale.Controls.Add(this.tglColSpacing);
            this.panelScale.Controls.Add(this.txtColSpacing);
            this.panelScale.Controls.Add(this.lblUnits2);
            this.panelScale.Controls.Add(this.tglTextSizeMap);
            this.panelScale.Controls.Add(this.gridMap);
            this.panelScale.Controls.Add(lblScaleY);
            // 
            // lblScale
            // 
            this.lblScale.Location = new System.Drawing.Point(8, 11);
            this.lblScale.Name = "lblScale";
            this.lblScale.Size = new System.Drawing.Size(95, 13);
            this.lblScale.Text = "Scale:";
            // 
            // optScale
            // 
            this.optScale.Location = new System.Drawing.Point(110, 8);
            this.optScale.Name = "optScale";
            this.optScale.Size = new System.Drawing.Size(200, 21);
            this.optScale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.optScale.SelectedIndexChanged += new System.EventHandler(this.optScale_Changed);
            // 
            // btnDefine
            // 
            this.btnDefine.Location = new System.Drawing.Point(320, 7);
            this.btnDefine.Name = "btnDefine";
            this.btnDefine.Size = new System.Drawing.Size(75, 23);
            this.btnDefine.Text = "Define...";
            this.btnDefine.Click += new System.EventHandler(this.OnClick);
            // 
            // txtScale
            // 
            this.txtScale.Location = new System.Drawing.Point(110, 38);
            this.txtScale.Name = "txtScale";
            this.txtScale.Size = new System.Drawing.Size(60, 20);
            this.txtScale.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Col_KeyPress);
            this.txtScale.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // lblScaleY
            // 
            lblScaleY.Location = new System.Drawing.Point(8, 41);
            lblScaleY.Name = "lblScaleY";
            lblScaleY.Size = new System.Drawing.Size(95, 13);
            lblScaleY.Text = "Scale factor:";
            // 
            // lblWPadding
            // 
            this.lblWPadding.Location = new System.Drawing.Point(180, 41);
            this.lblWPadding.Name = "lblWPadding";
            this.lblWPadding.Size = new System.Drawing.Size(85, 13);
            this.lblWPadding.Text = "Width padding:";
            // 
            // txtWPadding
            // 
            this.txtWPadding.Location = new System.Drawing.Point(270, 38);
            this.txtWPadding.Name = "txtWPadding";
            this.txtWPadding.Size = new System.Drawing.Size(50, 20);
            this.txtWPadding.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Col_KeyPress);
            this.txtWPadding.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // lblHPadding
            // 
            this.lblHPadding.Location = new System.Drawing.Point(330, 41);
            this.lblHPadding.Name = "lblHPadding";
            this.lblHPadding.Size = new System.Drawing.Size(90, 13);
            this.lblHPadding.Text = "Height padding:";
            // 
            // txtHPadding
            // 
            this.txtHPadding.Location = new System.Drawing.Point(425, 38);
            this.txtHPadding.Name = "txtHPadding";
            this.txtHPadding.Size = new System.Drawing.Size(50, 20);
            this.txtHPadding.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Col_KeyPress);
            this.txtHPadding.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // tglWidth
            // 
            this.tglWidth.Location = new System.Drawing.Point(8, 68);
            this.tglWidth.Name = "tglWidth";
            this.tglWidth.Size = new System.Drawing.Size(95, 17);
            this.tglWidth.Text = "Width:";
            this.tglWidth.CheckedChanged += new System.EventHandler(this.scaleCheckChanged);
            // 
            // txtWidth
            // 
            this.txtWidth.Location = new System.Drawing.Point(110, 66);
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.Size = new System.Drawing.Size(60, 20);
            this.txtWidth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Col_KeyPress);
            this.txtWidth.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // lblUnits1
            // 
            this.lblUnits1.Location = new System.Drawing.Point(175, 69);
            this.lblUnits1.Name = "lblUnits1";
            this.lblUnits1.Size = new System.Drawing.Size(45, 13);
            this.lblUnits1.Text = str_units;
            // 
            // tglColSpacing
            // 
            this.tglColSpacing.Location = new System.Drawing.Point(230, 68);
            this.tglColSpacing.Name = "tglColSpacing";
            this.tglColSpacing.Size = new System.Drawing.Size(115, 17);
            this.tglColSpacing.Text = "Column spacing:";
            this.tglColSpacing.CheckedChanged += new System.EventHandler(this.scaleCheckChanged);
            // 
            // txtColSpacing
            // 
            this.txtColSpacing.Location = new System.Drawing.Point(350, 66);
            this.txtColSpacing.Name = "txtColSpacing";
            this.txtColSpacing.Size = new System.Drawing.Size(60, 20);
            this.txtColSpacing.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Col_KeyPress);
            this.txtColSpacing.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // lblUnits2
            // 
            this.lblUnits2.Location = new System.Drawing.Point(415, 69);
            this.lblUnits2.Name = "lblUnits2";
            this.lblUnits2.Size = new System.Drawing.Size(45, 13);
            this.lblUnits2.Text = str_units;
            // 
            // tglTextSizeMap
            // 
            this.tglTextSizeMap.Location = new System.Drawing.Point(8, 96);
            this.tglTextSizeMap.Name = "tglTextSizeMap";
            this.tglTextSizeMap.Size = new System.Drawing.Size(150, 17);
            this.tglTextSizeMap.Text = "Use text size map";
            this.tglTextSizeMap.CheckedChanged += new System.EventHandler(this.scaleCheckChanged);
            // 
            // gridMap
            // 
            this.gridMap.Location = new System.Drawing.Point(8, 118);
            this.gridMap.Name = "gridMap";
            this.gridMap.Size = new System.Drawing.Size(548, 68);
            this.gridMap.AllowUserToAddRows = false;
            this.gridMap.AllowUserToDeleteRows = false;
            this.gridMap.ColumnHeadersVisible = false;
            this.gridMap.RowHeadersVisible = false;
            this.gridMap.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.col0, this.col1, this.col2, this.col3, this.col4, this.col5, this.col6, this.col7, this.col8, this.col9 });
            this.gridMap.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.grid_OnCellValidating);
            this.gridMap.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellEndEdit);
            this.gridMap.Leave += new System.EventHandler(this.OnLostFocus);
            // 
            // col0
            // 
            this.col0.Name = "col0";
            this.col0.Width = 90;
            this.col0.ReadOnly = true;
            // 
            // col1
            // 
            this.col1.Name = "col1";
            this.col1.Width = 50;
            // 
            // col2
            // 
            this.col2.Name = "col2";
            this.col2.Width = 50;
            // 
            // col3
            // 
            this.col3.Name = "col3";
            this.col3.Width = 50;
            // 
            // col4
            // 
            this.col4.Name = "col4";
            this.col4.Width = 50;
            // 
            // col5
            // 
            this.col5.Name = "col5";
            this.col5.Width = 50;
            // 
            // col6
            // 
            this.col6.Name = "col6";
            this.col6.Width = 50;
            // 
            // col7
            // 
            this.col7.Name = "col7";
            this.col7.Width = 50;
            // 
            // col8
            // 
            this.col8.Name = "col8";
            this.col8.Width = 50;
            // 
            // col9
            // 
            this.col9.Name = "col9";
            this.col9.Width = 50;
            // 
            // tglSplitToColumns
            // 
            this.tglSplitToColumns.Location = new System.Drawing.Point(12, 236);
            this.tglSplitToColumns.Name = "tglSplitToColumns";
            this.tglSplitToColumns.Size = new System.Drawing.Size(140, 17);
            this.tglSplitToColumns.Text = "Specify columns";
            this.tglSplitToColumns.CheckedChanged += new System.EventHandler(this.optionChanged);
            // 
            // tglPageBreaks
            // 
            this.tglPageBreaks.Location = new System.Drawing.Point(160, 236);
            this.tglPageBreaks.Name = "tglPageBreaks";
            this.tglPageBreaks.Size = new System.Drawing.Size(140, 17);
            this.tglPageBreaks.Text = "Page breaks";
            this.tglPageBreaks.CheckedChanged += new System.EventHandler(this.optionChanged);
            // 
            // tglRepeatHeader
            // 
            this.tglRepeatHeader.Location = new System.Drawing.Point(12, 262);
            this.tglRepeatHeader.Name = "tglRepeatHeader";
            this.tglRepeatHeader.Size = new System.Drawing.Size(140, 17);
            this.tglRepeatHeader.Text = "Repeat # of rows:";
            this.tglRepeatHeader.CheckedChanged += new System.EventHandler(this.optionChanged);
            // 
            // txtHeaderRows
            // 
            this.txtHeaderRows.Location = new System.Drawing.Point(160, 260);
            this.txtHeaderRows.Name = "txtHeaderRows";
            this.txtHeaderRows.Size = new System.Drawing.Size(40, 20);
            this.txtHeaderRows.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Num_KeyPress);
            this.txtHeaderRows.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // lblExcelPaste
            // 
            this.lblExcelPaste.Location = new System.Drawing.Point(12, 291);
            this.lblExcelPaste.Name = "lblExcelPaste";
            this.lblExcelPaste.Size = new System.Drawing.Size(95, 13);
            this.lblExcelPaste.Text = "Excel paste as:";
            // 
            // optExcelPaste
            // 
            this.optExcelPaste.Location = new System.Drawing.Point(110, 288);
            this.optExcelPaste.Name = "optExcelPaste";
            this.optExcelPaste.Size = new System.Drawing.Size(120, 21);
            this.optExcelPaste.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.optExcelPaste.Items.AddRange(new object[] { "Schedule", "Picture" });
            this.optExcelPaste.SelectedIndexChanged += new System.EventHandler(this.optionChanged);
            // 
            // tglDisableEditing
            // 
            this.tglDisableEditing.Location = new System.Drawing.Point(240, 290);
            this.tglDisableEditing.Name = "tglDisableEditing";
            this.tglDisableEditing.Size = new System.Drawing.Size(140, 17);
            this.tglDisableEditing.Text = "Disable editing";
            this.tglDisableEditing.CheckedChanged += new System.EventHandler(this.optionChanged);
            // 
            // lblBorder
            // 
            this.lblBorder.Location = new System.Drawing.Point(12, 319);
            this.lblBorder.Name = "lblBorder";
            this.lblBorder.Size = new System.Drawing.Size(95, 13);
            this.lblBorder.Text = "Borders:";
            // 
            // optBorder
            // 
            this.optBorder.Location = new System.Drawing.Point(110, 316);
            this.optBorder.Name = "optBorder";
            this.optBorder.Size = new System.Drawing.Size(120, 21);
            this.optBorder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.optBorder.Items.AddRange(new object[] { "Line styles", "Thin lines", "None" });
            this.optBorder.SelectedIndexChanged += new System.EventHandler(this.optionChanged);
            // 
            // tglDiagonals
            // 
            this.tglDiagonals.Location = new System.Drawing.Point(240, 318);
            this.tglDiagonals.Name = "tglDiagonals";
            this.tglDiagonals.Size = new System.Drawing.Size(140, 17);
            this.tglDiagonals.Text = "Diagonals";
            this.tglDiagonals.CheckedChanged += new System.EventHandler(this.optionChanged);
            // 
            // tglTextColor
            // 
            this.tglTextColor.Location = new System.Drawing.Point(12, 346);
            this.tglTextColor.Name = "tglTextColor";
            this.tglTextColor.Size = new System.Drawing.Size(140, 17);
            this.tglTextColor.Text = "Text color";
            this.tglTextColor.CheckedChanged += new System.EventHandler(this.optionChanged);
            // 
            // tglTextColorSpeedUp
            // 
            this.tglTextColorSpeedUp.Location = new System.Drawing.Point(160, 346);
            this.tglTextColorSpeedUp.Name = "tglTextColorSpeedUp";
            this.tglTextColorSpeedUp.Size = new System.Drawing.Size(160, 17);
            this.tglTextColorSpeedUp.Text = "Speed up colors";
            this.tglTextColorSpeedUp.CheckedChanged += new System.EventHandler(this.optionChanged);
            // 
            // lblTextStyles
            // 
            this.lblTextStyles.Location = new System.Drawing.Point(12, 375);
            this.lblTextStyles.Name = "lblTextStyles";
            this.lblTextStyles.Size = new System.Drawing.Size(95, 13);
            this.lblTextStyles.Text = "Text styles:";
            // 
            // optTextStyles
            // 
            this.optTextStyles.Location = new System.Drawing.Point(110, 372);
            this.optTextStyles.Name = "optTextStyles";
            this.optTextStyles.Size = new System.Drawing.Size(120, 21);
            this.optTextStyles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.optTextStyles.Items.AddRange(new object[] { "From source", "Custom" });
            this.optTextStyles.SelectedIndexChanged += new System.EventHandler(this.optionChanged);
            // 
            // lblTxtStyle1
            // 
            this.lblTxtStyle1.Location = new System.Drawing.Point(240, 375);
            this.lblTxtStyle1.Name = "lblTxtStyle1";
            this.lblTxtStyle1.Size = new System.Drawing.Size(55, 13);
            this.lblTxtStyle1.Text = "Normal:";
            // 
            // optTextStyle1
            // 
            this.optTextStyle1.Location = new System.Drawing.Point(300, 372);
            this.optTextStyle1.Name = "optTextStyle1";
            this.optTextStyle1.Size = new System.Drawing.Size(150, 21);
            this.optTextStyle1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblTxtStyle2
            // 
            this.lblTxtStyle2.Location = new System.Drawing.Point(240, 402);
            this.lblTxtStyle2.Name = "lblTxtStyle2";
            this.lblTxtStyle2.Size = new System.Drawing.Size(55, 13);
            this.lblTxtStyle2.Text = "Header:";
            // 
            // optTextStyle2
            // 
            this.optTextStyle2.Location = new System.Drawing.Point(300, 399);
            this.optTextStyle2.Name = "optTextStyle2";
            this.optTextStyle2.Size = new System.Drawing.Size(150, 21);
            this.optTextStyle2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // tglLink
            // 
            this.tglLink.Location = new System.Drawing.Point(12, 430);
            this.tglLink.Name = "tglLink";
            this.tglLink.Size = new System.Drawing.Size(200, 17);
            this.tglLink.Text = "Link pastes to their sources";
            this.tglLink.CheckedChanged += new System.EventHandler(this.linkCheckChanged);
            // 
            // tglUpdateAuto
            // 
            this.tglUpdateAuto.Location = new System.Drawing.Point(220, 430);
            this.tglUpdateAuto.Name = "tglUpdateAuto";
            this.tglUpdateAuto.Size = new System.Drawing.Size(170, 17);
            this.tglUpdateAuto.Text = "Update automatically";
            this.tglUpdateAuto.CheckedChanged += new System.EventHandler(this.optionChanged);
            // 
            // tglSaveWordDoc
            // 
            this.tglSaveWordDoc.Location = new System.Drawing.Point(400, 430);
            this.tglSaveWordDoc.Name = "tglSaveWordDoc";
            this.tglSaveWordDoc.Size = new System.Drawing.Size(150, 17);
            this.tglSaveWordDoc.Text = "Save Word file";
            this.tglSaveWordDoc.CheckedChanged += new System.EventHandler(this.optionChanged);
            // 
            // lblPath
            // 
            this.lblPath.Location = new System.Drawing.Point(12, 459);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new System.Drawing.Size(95, 13);
            this.lblPath.Text = "Path:";
            // 
            // optPath
            // 
            this.optPath.Location = new System.Drawing.Point(110, 456);
            this.optPath.Name = "optPath";
            this.optPath.Size = new System.Drawing.Size(120, 21);
            this.optPath.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.optPath.Items.AddRange(new object[] { "Absolute", "Relative" });
            this.optPath.SelectedIndexChanged += new System.EventHandler(this.optionChanged);
            // 
            // lblNetPath
            // 
            this.lblNetPath.Location = new System.Drawing.Point(240, 459);
            this.lblNetPath.Name = "lblNetPath";
            this.lblNetPath.Size = new System.Drawing.Size(85, 13);
            this.lblNetPath.Text = "Network path:";
            // 
            // optNetPath
            // 
            this.optNetPath.Location = new System.Drawing.Point(330, 456);
            this.optNetPath.Name = "optNetPath";
            this.optNetPath.Size = new System.Drawing.Size(120, 21);
            this.optNetPath.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.optNetPath.Items.AddRange(new object[] { "Drive letter", "UNC" });
            this.optNetPath.SelectedIndexChanged += new System.EventHandler(this.optionChanged);
            // 
            // lblResolution
            // 
            this.lblResolution.Location = new System.Drawing.Point(12, 488);
            this.lblResolution.Name = "lblResolution";
            this.lblResolution.Size = new System.Drawing.Size(95, 13);
            this.lblResolution.Text = "PDF resolution:";
            // 
            // optResolution
            // 
            this.optResolution.Location = new System.Drawing.Point(110, 485);
            this.optResolution.Name = "optResolution";
            this.optResolution.Size = new System.Drawing.Size(120, 21);
            this.optResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.optResolution.Items.AddRange(new object[] { "72", "150", "300", "600" });
            this.optResolution.SelectedIndexChanged += new System.EventHandler(this.optionChanged);
            // 
            // lblRefType
            // 
            this.lblRefType.Location = new System.Drawing.Point(240, 488);
            this.lblRefType.Name = "lblRefType";
            this.lblRefType.Size = new System.Drawing.Size(85, 13);
            this.lblRefType.Text = "PDF reference:";
            // 
            // optRefType
            // 
            this.optRefType.Location = new System.Drawing.Point(330, 485);
            this.optRefType.Name = "optRefType";
            this.optRefType.Size = new System.Drawing.Size(120, 21);
            this.optRefType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.optRefType.Items.AddRange(new object[] { "Import", "Link" });
            this.optRefType.SelectedIndexChanged += new System.EventHandler(this.optionChanged);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(410, 524);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(495, 524);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // 
            // SettingsDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(590, 559);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.optRefType);
            this.Controls.Add(this.lblRefType);
            this.Controls.Add(this.optResolution);
            this.Controls.Add(this.lblResolution);
            this.Controls.Add(this.optNetPath);
            this.Controls.Add(this.lblNetPath);
            this.Controls.Add(this.optPath);
            this.Controls.Add(this.lblPath);
            this.Controls.Add(this.tglSaveWordDoc);
            this.Controls.Add(this.tglUpdateAuto);
            this.Controls.Add(this.tglLink);
            this.Controls.Add(this.optTextStyle2);
            this.Controls.Add(this.lblTxtStyle2);
            this.Controls.Add(this.optTextStyle1);
            this.Controls.Add(this.lblTxtStyle1);
            this.Controls.Add(this.optTextStyles);
            this.Controls.Add(this.lblTextStyles);
            this.Controls.Add(this.tglTextColorSpeedUp);
            this.Controls.Add(this.tglTextColor);
            this.Controls.Add(this.tglDiagonals);
            this.Controls.Add(this.optBorder);
            this.Controls.Add(this.lblBorder);
            this.Controls.Add(this.tglDisableEditing);
            this.Controls.Add(this.optExcelPaste);
            this.Controls.Add(this.lblExcelPaste);
            this.Controls.Add(this.txtHeaderRows);
            this.Controls.Add(this.tglRepeatHeader);
            this.Controls.Add(this.tglPageBreaks);
            this.Controls.Add(this.tglSplitToColumns);
            this.Controls.Add(this.panelScale);
            this.Controls.Add(this.menuStrip1);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "SettingsDlg";
            this.Text = "OfficeRVT Settings";
            this.Load += new System.EventHandler(this.OnLoad);
            this.Resize += new System.EventHandler(this.Dlg_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.gridMap)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private unsafe void SetValues()
        {
            RTF_SETTINGS* ps = RvtExport.ps_settings;

            // b_init stays raised while the controls are filled, so scaleCheckChanged ignores the
            // programmatic CheckedChanged events and writes nothing into m_scales.
            b_init = true;
            // Each favourite scale is copied into m_scales, and its name is added to optScale in
            // the same order, so a combo index is also an index into m_scales.
            foreach (ScaleItem item in mb_metric ? PeltaviaUtils.scalesMetric : PeltaviaUtils.scalesImperial) {
                m_scales.Add(new ScaleItem(item));
                optScale.Items.Add(item.str_name);
            }
            // Row 0 holds map keys (font sizes in points) and row 1 their text sizes in document
            // units. Column 0 is the read-only label, which leaves nine editable pairs.
            gridMap.Rows.Add(2);
            gridMap.Rows[0].Cells[0].Value = "Font size (pt)";
            gridMap.Rows[1].Cells[0].Value = "Text (" + str_units + ")";
            tglSplitToColumns.Checked = ps->b_splitToColumns != 0;
            tglPageBreaks.Checked = ps->b_pageBreaks != 0;
            tglRepeatHeader.Checked = ps->b_repeatHeader != 0;
            txtHeaderRows.Text = ps->j_headerRows.ToString();
            optExcelPaste.SelectedIndex = ps->j_excelPaste;
            tglDisableEditing.Checked = ps->b_disableEditing != 0;
            optBorder.SelectedIndex = ps->j_border;
            tglDiagonals.Checked = ps->b_diagonals != 0;
            tglTextColor.Checked = ps->b_textColor != 0;
            tglTextColorSpeedUp.Checked = ps->b_textColorSpeedUp != 0;
            optTextStyles.SelectedIndex = ps->j_textStyles;
            tglLink.Checked = ps->b_link != 0;
            tglUpdateAuto.Checked = ps->b_updateAuto != 0;
            tglSaveWordDoc.Checked = ps->b_saveWordDoc != 0;
            optPath.SelectedIndex = ps->j_path;
            optNetPath.SelectedIndex = ps->j_netPath;
            // The resolution is matched by item text, so a stored 300 selects index 2. A value not
            // in the list selects index 0.
            optResolution.SelectedIndex = Math.Max(0, optResolution.Items.IndexOf(ps->j_resolution.ToString()));
            optRefType.SelectedIndex = ps->j_refType;
            saveOnExitMenuItem.Checked = ps->b_saveOnExit != 0;
            // The scale is selected last because the selection runs optScale_Changed, which fills
            // the scale fields and grid. An unknown name falls back to the first scale.
            optScale.SelectedIndex = Math.Max(0, optScale.Items.IndexOf(new string(ps->str_scale)));
            b_init = false;
            EnableDisableItems();
        }

        private unsafe void btnOK_Click(object sender, EventArgs e)
        {
            RTF_SETTINGS* ps = RvtExport.ps_settings;
            BindingList<ScaleItem> scales = mb_metric ? PeltaviaUtils.scalesMetric : PeltaviaUtils.scalesImperial;

            // Pending grid edits for the shown scale are flushed into its map before the list is
            // copied.
            SynchMapFromGrid(i_currRow);
            PeltaviaUtils.StringToChar(ps->str_scale, optScale.Text);
            // The shared list is replaced by the working copies only here, so closing with Cancel
            // leaves it as it was.
            scales.Clear();
            foreach (ScaleItem item in m_scales) {
                scales.Add(item);
            }
            ps->b_splitToColumns = tglSplitToColumns.Checked ? 1 : 0;
            ps->b_pageBreaks = tglPageBreaks.Checked ? 1 : 0;
            ps->b_repeatHeader = tglRepeatHeader.Checked ? 1 : 0;
            ps->j_headerRows = Convert.ToInt32(txtHeaderRows.Text);
            ps->j_excelPaste = optExcelPaste.SelectedIndex;
            ps->b_disableEditing = tglDisableEditing.Checked ? 1 : 0;
            ps->j_border = optBorder.SelectedIndex;
            ps->b_diagonals = tglDiagonals.Checked ? 1 : 0;
            ps->b_textColor = tglTextColor.Checked ? 1 : 0;
            ps->b_textColorSpeedUp = tglTextColorSpeedUp.Checked ? 1 : 0;
            ps->j_textStyles = optTextStyles.SelectedIndex;
            ps->b_link = tglLink.Checked ? 1 : 0;
            ps->b_updateAuto = tglUpdateAuto.Checked ? 1 : 0;
            ps->b_saveWordDoc = tglSaveWordDoc.Checked ? 1 : 0;
            ps->j_path = optPath.SelectedIndex;
            ps->j_netPath = optNetPath.SelectedIndex;
            // The number is taken from the item text, so selecting "150" stores 150.
            ps->j_resolution = Convert.ToInt32(optResolution.Text);
            ps->j_refType = optRefType.SelectedIndex;
            // Persistent storage is written only when save-on-exit is on. Otherwise only the
            // in-memory struct changes.
            if (ps->b_saveOnExit != 0) {
                RvtExport.ptcSettingsWriteAll();
            }
            this.DialogResult = DialogResult.OK;
        }

        private void optScale_Changed(object sender, EventArgs e)
        {
            // The flag is restored rather than cleared, because SetValues also triggers this
            // handler and must keep its own guard on afterwards.
            bool b_wasInit = b_init;

            // An index of -1 means the selection was cleared, and there is no scale to show.
            if (optScale.SelectedIndex < 0) {
                return;
            }
            b_init = true;
            // i_currRow names the m_scales entry that the fields and grid edit, and the other
            // handlers write into that entry.
            i_currRow = optScale.SelectedIndex;
            txtScale.Text = Convert.ToString(m_scales[i_currRow].d_scaleY);
            txtWPadding.Text = Convert.ToString(m_scales[i_currRow].d_paddingX);
            txtHPadding.Text = Convert.ToString(m_scales[i_currRow].d_paddingY);
            txtWidth.Text = Convert.ToString(m_scales[i_currRow].d_width);
            txtColSpacing.Text = Convert.ToString(m_scales[i_currRow].d_colSpacing);
            tglWidth.Checked = m_scales[i_currRow].b_useWidth;
            tglColSpacing.Checked = m_scales[i_currRow].b_useColSpacing;
            SynchGridFromMap(i_currRow);
            b_init = b_wasInit;
            EnableDisableItems();
        }

        private void scaleCheckChanged(object sender, EventArgs e)
        {
            if (b_init == false) {
                // All three flags are copied whichever box changed, and the grid is shown only
                // while the map is on.
                m_scales[i_currRow].b_useMap = tglTextSizeMap.Checked;
                m_scales[i_currRow].b_useWidth = tglWidth.Checked;
                m_scales[i_currRow].b_useColSpacing = tglColSpacing.Checked;
                gridMap.Visible = tglTextSizeMap.Checked;
                EnableDisableItems();
            }
        }

        /// <summary>
        /// Reads a number typed with the user's decimal separator, or a fraction such as "3/32"
        /// or "1 1/2"; 0 when it is none.
        /// </summary>
        private double ConvertStringToDouble(string str)
        {
            double d_val = 0, d_num, d_den;
            NumberFormatInfo numFormatInfo = CultureInfo.CurrentCulture.NumberFormat;

            // A trailing inch mark is dropped and the space-separated parts are summed. For
            // example, "1 1/2\"" gives 1 + 0.5 = 1.5, and an empty string gives 0.
            foreach (String part in str.Trim().TrimEnd('"').Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) {
                String[] frac = part.Split('/');
                // A part with a zero denominator, more than one slash or unparseable text, such as
                // "1/0" or "1/2/3", makes the whole result 0.
                if (frac.Length == 2 && Double.TryParse(frac[0], NumberStyles.Float, numFormatInfo, out d_num) &&
                    Double.TryParse(frac[1], NumberStyles.Float, numFormatInfo, out d_den) && d_den != 0) {
                    d_val += d_num / d_den;
                } else if (frac.Length == 1 && Double.TryParse(part, NumberStyles.Float, numFormatInfo, out d_num)) {
                    d_val += d_num;
                } else {
                    return 0;
                }
            }
            return d_val;
        }

        /// <summary>
        /// Puts the grid's text sizes back into the scale's map; empty or zero pairs are dropped.
        /// </summary>
        private void SynchMapFromGrid(int i_scale)
        {
            Dictionary<double, double> map = new Dictionary<double, double>();

            // If the index is past the list or the grid rows are not built yet, the scale's map is
            // left unchanged.
            if (i_scale >= m_scales.Count || gridMap.Rows.Count < 2) {
                return;
            }
            // The loop starts at column 1 to skip the label column.
            for (int i = 1; i < gridMap.ColumnCount; i++) {
                double d_key = ConvertStringToDouble(Convert.ToString(gridMap.Rows[0].Cells[i].Value));
                double d_val = ConvertStringToDouble(Convert.ToString(gridMap.Rows[1].Cells[i].Value));
                // Zero marks an empty or unreadable cell. With a repeated key, the first column
                // wins, so keys 8, 10, 8 keep only the first 8.
                if (d_key == 0 || d_val == 0 || map.ContainsKey(d_key)) {
                    continue;
                }
                map[d_key] = d_val;
            }
            // The map is replaced by a new dictionary, not merged with the old one.
            m_scales[i_scale].textSizeMap = map;
        }
    }
}
