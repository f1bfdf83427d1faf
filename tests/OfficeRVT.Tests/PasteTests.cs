/*
 * Tests PasteCmd on clipboard text: the masked notes and their size and place, an empty clipboard
 * and a cancel, a table split into two schedules with the header repeated, and the 2000-note run,
 * each with picks and dialog answers fed through Harness.Run or the console.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using OfficeRVT;
using Xunit;

public class PasteTests
{
    [Fact]
    public void PasteCmd_PastesMaskedTextNotesOfTheScaleSizeAtTheOrigin()
    {
        var data = Harness.NewDoc();
        Clipboard.SetText("Lorem ipsum dolor sit amet\nsecond line");
        // The pick "1 2" sets the origin that the note's coordinates are checked against.
        Result res = Harness.Run(new PasteCmd(), data, "1 2\n", f => f.Press("btnPickOrigin"), f => f.Press("btnFinish"));
        Assert.Equal(Result.Succeeded, res);
        TextNote note = data.All<TextNote>().Single();
        // Expected masking of the two lines, with the line break turned into a carriage return.
        Assert.Equal("***** ipsum dolor sit ****\r****** line", note.Text);
        Assert.Equal(1.0, note.Coord.X);
        Assert.Equal(2.0, note.Coord.Y);
        // Text size is kept in feet: 2.5 mm is 2.5 / 304.8.
        Assert.Equal(2.5 / 304.8, note.TextNoteType.get_Parameter(BuiltInParameter.TEXT_SIZE).AsDouble(), 6);
        Assert.Equal("Text, 2 paragraphs", LinkData.Read(data.All<Group>().Single()).str_details);
    }

    [Fact]
    public void PasteCmd_RefusesAnEmptyClipboardAndCancelLeavesTheDocument()
    {
        var data = Harness.NewDoc();
        int before = data.Doc().Elements.Count();
        Clipboard.Clear();
        // No acts are given, so any modal form would fail the run; an empty clipboard must be
        // refused before any form opens.
        Assert.Equal(Result.Cancelled, Harness.Run(new PasteCmd(), data, ""));
        Clipboard.SetText("some text");
        Assert.Equal(Result.Cancelled, Harness.Run(new PasteCmd(), data, "0 0\n", f => f.Press("btnPickOrigin"), f => f.Press("btnCancel")));
        // Cancelling after the pick must leave the element count unchanged.
        Assert.Equal(before, data.Doc().Elements.Count());
    }

    [Fact]
    public void PasteCmd_SplitsATableIntoSchedulesSideBySideWithTheHeaderRepeated()
    {
        var data = Harness.NewDoc();
        // One header line and 29 data rows, 30 lines of two tab-separated cells.
        Clipboard.SetText("Name\tValue\n" + string.Join("\n", Enumerable.Range(1, 29).Select(i => "row" + i + "\t" + i)));
        Result res = Harness.Run(new PasteCmd(), data, "0 0\n", f =>
        {
            f.Check("tglSplitToColumns", true);
            f.Check("tglRepeatHeader", true);
            f.Get<TextBox>("txtHeaderRows").Text = "1";
            // btnPickColumns opens a prompt whose only text box the next act fills with "60,60"
            // before accepting it.
            f.Press("btnPickColumns");
        }, f => { f.Controls.OfType<TextBox>().Single().Text = "60,60"; f.AcceptButton.PerformClick(); },
           f => f.Press("btnPickOrigin"), f => f.Press("btnFinish"));
        Assert.Equal(Result.Succeeded, res);
        var schedules = data.All<ViewSchedule>();
        var sheets = data.All<ScheduleSheetInstance>().OrderBy(s => s.Point.X).ToList();
        Assert.Equal(2, schedules.Count);
        // Two 60 mm schedules with a 25 mm gap put the second one 85 mm, in feet 85 / 304.8, right
        // of the first.
        Assert.Equal(60 / 304.8 + 25 / 304.8, sheets[1].Point.X - sheets[0].Point.X, 6);
        var headers = schedules.Select(vs => vs.GetTableData().GetSectionData(SectionType.Header)).ToList();
        // 30 table rows plus the repeated header row in the second schedule give 31.
        Assert.Equal(31, headers.Sum(h => h.NumberOfRows));
        // The second schedule's first row is expected to repeat the header, its second cell as
        // long as "Value", while its data rows differ from the first schedule's.
        Assert.Equal(5, headers[1].GetCellText(0, 1).Length);
        Assert.Equal(headers[0].GetCellText(0, 1), headers[1].GetCellText(0, 1));
        Assert.NotEqual(headers[0].GetCellText(1, 0), headers[1].GetCellText(1, 0));
    }

    [Fact]
    public void TestPerformance_Makes2000NotesFromThePickedPoint()
    {
        var data = Harness.NewDoc();
        PeltaviaUtils.Init(data);
        // testPerformance is called outside Harness.Run, so its pick is fed to the console here.
        Console.SetIn(new System.IO.StringReader("0 10\n"));
        new PasteCmd().testPerformance(data.Application.ActiveUIDocument);
        var notes = data.All<TextNote>();
        Assert.Equal(2000, notes.Count);
        // Notes step 0.03 ft down from the picked Y of 10, so the 2000th sits at 10 - 1999 * 0.03
        // = -49.97.
        Assert.Equal(10 - 1999 * 0.03, notes.Min(n => n.Coord.Y), 6);
    }
}
