/*
 * Tests for the settings command, run through Harness on a new document: each callback drives one
 * shown form, in order, and the asserts then read the saved file and the static scale lists. The
 * tests share static state in RvtExport and PeltaviaUtils, so each one first builds a new document
 * with Harness.NewDoc.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using OfficeRVT;
using Xunit;

public class SettingsTests
{
    [Fact]
    public unsafe void SettingsCmd_OkWritesTheFileAndASecondRunShowsTheChange()
    {
        var data = Harness.NewDoc();
        Assert.Equal(Result.Succeeded, Harness.Run(new SettingsCmd(), data, "", f =>
        {
            Assert.Equal(new[] { "Unnamed Scale", "2 Points" }, f.Get<ComboBox>("optScale").Items.Cast<string>());
            // A zero is expected to be refused: the box keeps 1.3, the same default padding
            // checked after the cancelled run.
            f.Get<TextBox>("txtHPadding").Text = "0";
            Assert.Equal("1.3", f.Get<TextBox>("txtHPadding").Text);
            f.Get<TextBox>("txtHPadding").Text = "1.5";
            f.Press("btnOK");
        }));
        // The horizontal padding box is expected to be saved under the key d_paddingY.
        Assert.Contains("\"d_paddingY\": 1.5", File.ReadAllText(RvtExport.str_settingsFile));
        // Clears the loaded settings so the second run starts empty; it is then expected to show
        // the 1.5 saved by the first run.
        RvtExport.ps_settings = null;
        Assert.Equal(Result.Cancelled, Harness.Run(new SettingsCmd(), data, "", f =>
        {
            Assert.Equal("1.5", f.Get<TextBox>("txtHPadding").Text);
            f.Get<TextBox>("txtWPadding").Text = "2";
            f.Press("btnCancel");
        }));
        // The cancelled width edit of 2 must leave the first metric scale at 1.3.
        Assert.Equal(1.3, PeltaviaUtils.scalesMetric[0].d_paddingX);
    }

    [Fact]
    public void SettingsCmd_ShowsImperialMapsAsFractionsAndReadsThemBack()
    {
        var data = Harness.NewDoc(metric: false);
        Harness.Run(new SettingsCmd(), data, "", f =>
        {
            DataGridView grid = f.Get<DataGridView>("gridMap");
            Assert.Equal("3/32", grid.Rows[1].Cells[1].Value);
            // A mixed fraction is read back as a number: 1 1/2 becomes 1.5, stored for the 9.0
            // key.
            grid.Rows[1].Cells[1].Value = "1 1/2";
            grid.Rows[1].Cells[2].Value = "0,5x";
            // Typing "q" in this row is expected to drop the 10.0 entry from the map.
            grid.TypeInCell(1, 6, "q");
            f.Press("btnOK");
        });
        Assert.Equal(1.5, PeltaviaUtils.scalesImperial[0].textSizeMap[9.0]);
        Assert.Equal(0.15625, PeltaviaUtils.scalesImperial[0].textSizeMap[14.0]);
        Assert.False(PeltaviaUtils.scalesImperial[0].textSizeMap.ContainsKey(10.0));
    }

    [Fact]
    public unsafe void Define_AddsMovesAndRemovesScalesAndOkKeepsTheChosenScale()
    {
        var data = Harness.NewDoc();
        // The callbacks take the forms in order: the first opens the define dialog, the second
        // edits it, the third handles the settings form again.
        Harness.Run(new SettingsCmd(), data, "", f => f.Press("btnDefine"), f =>
        {
            f.Get<DataGridView>("gridScale").TypeInCell(0, 0, "Unnamed Scale x");
            f.Press("btnAdd");
            f.Press("btnDown");
            Assert.Equal(new[] { "Unnamed Scale x", "Unnamed Scale 2", "2 Points" }, f.Get<System.ComponentModel.BindingList<ScaleItem>>("m_scales").Select(s => s.str_name));
            f.Press("btnRemove");
            // A blank name is expected to be refused, so the first scale keeps the name "Unnamed
            // Scale x".
            f.Get<DataGridView>("gridScale").TypeInCell(0, 0, " ");
            f.Press("btnOK");
        }, f =>
        {
            Assert.Equal(new[] { "Unnamed Scale x", "2 Points" }, f.Get<ComboBox>("optScale").Items.Cast<string>());
            f.Get<ComboBox>("optScale").SelectedIndex = 1;
            f.Press("btnOK");
        });
        Assert.Equal(2, PeltaviaUtils.scalesMetric.Count);
        // The name is read from a char pointer, which new string reads up to the first null
        // character.
        Assert.Equal("2 Points", new string(RvtExport.ps_settings->str_scale));
    }

    [Fact]
    public void VerifyScales_FlagsOnlyTheEntriesThatAreOff()
    {
        var data = Harness.NewDoc(metric: false);
        PeltaviaUtils.Init(data);
        ScaleItem bad = new ScaleItem(3, false);
        // Changing d_scaleY makes this scale the only entry expected to be reported.
        bad.d_scaleY = 1;
        PeltaviaUtils.scalesImperial.Insert(0, bad);
        var output = new StringWriter();
        Console.SetOut(output);
        try { new SettingsCmd().VerifyScales(); }
        finally { Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true }); }
        Assert.Contains("Unnamed Scale 3", output.ToString());
        Assert.DoesNotContain("\"Unnamed Scale\"", output.ToString());
    }

    [Fact]
    public void Licence_StaysDemoAndManageKeepsSettingsOpen()
    {
        Harness.NewDoc();
        Assert.True(PeltaviaUtils.IsDemoLicense());
        Assert.Equal(0, PeltaviaUtils.ManageLicense());
    }
}
