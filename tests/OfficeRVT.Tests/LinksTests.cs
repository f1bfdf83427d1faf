/*
 * Tests the list of pastes: each test builds a document with one file paste and one clipboard
 * paste, then runs LinksCmd, ManageCmd or EditCmd under Harness.Run, whose acts answer each modal
 * form in the order it opens. The list view and its private column-click handler are reached by
 * reflection on the form.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using OfficeRVT;
using Xunit;

public class LinksTests
{
    /// <summary>A document with a paste of a file (as PasteFileCmd makes it) and one of the clipboard.</summary>
    public static ExternalCommandData TwoPastes(out string path)
    {
        var data = Harness.NewDoc();
        PeltaviaUtils.Init(data);
        path = Harness.Write("src/notes.txt", "From a file");
        LinkData file = new LinkData();
        file.SetSource(path);
        file.l_time = LinkData.FileTime(path);
        file.str_content = File.ReadAllText(path);
        // The file paste is made under Harness.Run through ProxyCmd so that its dialog is
        // answered; its pick puts it at (0, 0) and the clipboard paste below goes to (5, 0), the X
        // by which ManageCmd's test finds that note.
        Harness.Run(new ProxyCmd(() => AddIn1.PasteWithDialog(data.Application.ActiveUIDocument, file, null)), data, "0 0\n", f => f.Press("btnPickOrigin"), f => f.Press("btnFinish"));
        Clipboard.SetText("From the clipboard");
        Harness.Run(new PasteCmd(), data, "5 0\n", f => f.Press("btnPickOrigin"), f => f.Press("btnFinish"));
        return data;
    }

    /// <summary>
    /// Wraps a delegate as a command so that a call which is not a command can run under
    /// Harness.Run with its dialogs answered.
    /// </summary>
    public class ProxyCmd : IExternalCommand
    {
        private readonly Func<Result> m_run;
        public ProxyCmd(Func<Result> run) { m_run = run; }
        public Result Execute(ExternalCommandData d, ref string message, ElementSet elements) => m_run();
    }

    private static ListView List(Form f) => f.Get<ListView>("listView1");

    /// <summary>
    /// The third column holds a row's check status; Single fails the test unless exactly one row
    /// has that source text.
    /// </summary>
    private static string Status(Form f, string source) => List(f).Items.Cast<ListViewItem>().Single(i => i.Text == source).SubItems[2].Text;

    /// <summary>
    /// Invokes the form's private column-click handler with a null sender, as a click on that
    /// column's header would.
    /// </summary>
    private static void Sort(Form f, int col) => f.GetType().GetMethod("OnColumnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(f, new object[] { null, new ColumnClickEventArgs(col) });

    [Fact]
    public void LinksCmd_ListsSortsAndChecksThePastes()
    {
        var data = TwoPastes(out string path);
        Harness.Run(new LinksCmd(), data, "", f =>
        {
            Assert.Equal(2, List(f).Items.Count);
            // The first sort ascends, putting the clipboard paste, whose source is empty, ahead of
            // the file path; a second sort on the same column descends.
            Sort(f, 0);
            Assert.Equal("Source ˄", List(f).Columns[0].Text);
            Assert.Equal("", List(f).Items[0].Text);
            Sort(f, 0);
            Assert.Equal("Source ˅", List(f).Columns[0].Text);
            Assert.Equal(path, List(f).Items[0].Text);
            // Every row is selected so that one press of btnCheck checks both pastes.
            foreach (ListViewItem i in List(f).Items)
                i.Selected = true;
            f.Press("btnCheck");
            Assert.Equal("OK", Status(f, path));
            Assert.Equal("No source", Status(f, ""));
            // A write time five minutes ahead makes the file newer than the time stored with the
            // paste when it was made.
            File.SetLastWriteTime(path, DateTime.Now.AddMinutes(5));
            f.Press("btnCheck");
            Assert.Equal("Modified", Status(f, path));
            File.Move(path, path + ".moved");
            f.Press("btnCheck");
            Assert.Equal("Missing", Status(f, path));
            f.Press("btnClose");
        });
    }

    [Fact]
    public void Path_WithUpdateRedrawsFromTheNewFolderAndDeleteRemovesAPaste()
    {
        var data = TwoPastes(out string path);
        string moved = Harness.Write("new/notes.txt", "Moved\nand changed");
        // Deleting the original leaves only the copy in the new folder, from which the redraw must
        // read.
        File.Delete(path);
        Harness.Run(new LinksCmd(), data, "", f =>
        {
            // First act, on the list: selecting the file paste and pressing btnPath opens the path
            // form that the second act answers.
            List(f).Items.Cast<ListViewItem>().Single(i => i.Text == path).Selected = true;
            f.Press("btnPath");
        }, f =>
        {
            // The path form is expected to start from the folder of the selected paste's source.
            Assert.Equal(Path.GetDirectoryName(path), f.Get<TextBox>("txtFrom").Text);
            // btnFrom opens a folder browser that the third act answers with Harness.Dir; this act
            // goes on once that browser closes.
            f.Press("btnFrom");
            Assert.Equal(Harness.Dir, f.Get<TextBox>("txtFrom").Text);
            f.Get<TextBox>("txtTo").Text = Path.GetDirectoryName(moved);
            f.Check("tglUpdate", true);
            // With tglUpdate on, Apply is expected to redraw the paste from the new folder, whose
            // two lines give "Text, 2 paragraphs".
            f.Press("btnApply");
        }, f =>
        {
            FolderBrowserDialog fbd = f.Get<FolderBrowserDialog>("owner");
            fbd.SelectedPath = Harness.Dir;
            typeof(FolderBrowserDialog).GetMethod("OnClickOKButton", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(fbd, new object[] { null, EventArgs.Empty });
        }, f =>
        {
            // Fourth act, back on the list once the path form has closed.
            Assert.True(List(f).Enabled);
            Assert.Equal("OK", Status(f, moved));
            Assert.Equal("Text, 2 paragraphs", List(f).SelectedItems[0].SubItems[1].Text);
            f.Press("btnDelete");
            Assert.Single(List(f).Items);
            f.Press("btnClose");
        });
        // After the file paste is deleted only the clipboard paste's group and note remain.
        Assert.Single(data.All<Group>());
        Assert.Single(data.All<TextNote>());
    }

    [Fact]
    public void ManageCmd_RedrawsAPasteWithAnotherScaleAndRefusesOtherElements()
    {
        var data = TwoPastes(out string path);
        // An added metric scale that the test expects to be listed as "Unnamed Scale 2".
        ScaleItem big = new ScaleItem(2, true);
        big.b_useMap = false;
        big.d_scaleY = 0.5;
        PeltaviaUtils.scalesMetric.Add(big);
        TextNote note = data.All<TextNote>().First(n => n.Coord.X == 5);
        // The first answer, 100, is expected to be refused so the pick asks again, and the note's
        // id then picks the clipboard paste.
        Assert.Equal(Result.Succeeded, Harness.Run(new ManageCmd(), data, "100\n" + note.Id + "\n", f =>
        {
            f.Get<ComboBox>("optScale").SelectedItem = "Unnamed Scale 2";
            f.Press("btnFinish");
        }));
        TextNote redrawn = data.All<TextNote>().Single(n => n.Coord.X == 5);
        // The new scale is expected to give a 5 mm text size, kept in feet as 5 / 304.8.
        Assert.Equal(5 / 304.8, redrawn.TextNoteType.get_Parameter(BuiltInParameter.TEXT_SIZE).AsDouble(), 6);
        // With 100 refused, the empty line that follows cancels the pick as Esc does, so the
        // command returns Cancelled.
        Assert.Equal(Result.Cancelled, Harness.Run(new ManageCmd(), data, "100\n\n"));
        Assert.Equal(Result.Cancelled, Harness.Run(new EditCmd(), data, "101\n\n"));
        // Picking the redrawn note is expected to make EditCmd fail.
        Assert.Equal(Result.Failed, Harness.Run(new EditCmd(), data, redrawn.Id + "\n"));
    }
}
