using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the add-in's commands as the host does, answering picks from a string and acting on each
/// modal dialog that comes up, in order, from a Windows Forms timer.
/// </summary>
public static class Harness
{
    public static string Dir = Path.Combine(Path.GetTempPath(), "officervt-tests");

    public static unsafe ExternalCommandData NewDoc(bool metric = true)
    {
        if (Directory.Exists(Dir))
            Directory.Delete(Dir, true);
        Directory.CreateDirectory(Dir);
        RvtExport.str_settingsFile = Path.Combine(Dir, "Settings.json");
        RvtExport.ps_settings = null;
        Environment.SetEnvironmentVariable("OFFICE64_LOG", Path.Combine(Dir, "office64.log"));
        Environment.SetEnvironmentVariable("DESKTOP_CONNECTOR_CONFIG", null);
        return new ExternalCommandData(new UIApplication(new UIDocument(new Document(metric ? DisplayUnit.METRIC : DisplayUnit.IMPERIAL))));
    }

    public static Document Doc(this ExternalCommandData d) => d.Application.ActiveUIDocument.Document;

    public static List<T> All<T>(this ExternalCommandData d) where T : Element => d.Doc().Elements.OfType<T>().ToList();

    public static Result Run(IExternalCommand cmd, ExternalCommandData data, string picks, params Action<Form>[] acts)
    {
        Console.SetIn(new StringReader(picks));
        var queue = new Queue<Action<Form>>(acts);
        var timer = new Timer { Interval = 100 };
        bool b_pending = false;
        Exception err = null;
        timer.Tick += (s, e) =>
        {
            Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && x.Modal);
            if (b_pending || f == null || f.DialogResult != DialogResult.None)
                return;
            Action<Form> act = queue.Count > 0 ? queue.Dequeue() : x => throw new InvalidOperationException("No answer for " + x.Text);
            b_pending = true;
            // Posted, so that a dialog that the act opens is answered by the next tick. A failing
            // act cancels its dialog, and Run throws its exception once the command returns.
            f.BeginInvoke((Action)(() =>
            {
                b_pending = false;
                try { act(f); }
                catch (Exception ex) { err = err ?? ex; f.DialogResult = DialogResult.Cancel; }
            }));
        };
        timer.Start();
        try
        {
            string msg = "";
            Result res = cmd.Execute(data, ref msg, new ElementSet());
            if (err != null)
                throw err;
            Xunit.Assert.Empty(queue);
            return res;
        }
        finally
        {
            timer.Dispose();
        }
    }

    public static T Get<T>(this object f, string name) => (T)f.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(f);

    public static void Press(this Form f, string name) => f.Get<Button>(name).PerformClick();

    /// <summary>Types text into a grid cell and ends the edit, as a user does.</summary>
    public static void TypeInCell(this DataGridView grid, int row, int col, string text)
    {
        grid.CurrentCell = grid.Rows[row].Cells[col];
        grid.BeginEdit(true);
        grid.EditingControl.Text = text;
        grid.EndEdit();
    }

    public static void Check(this Form f, string name, bool b) => f.Get<CheckBox>(name).Checked = b;

    /// <summary>Answers an open-file dialog with a path.</summary>
    public static Action<Form> ChooseFile(string path) => f =>
    {
        FileDialog fd = f.Get<FileDialog>("owner");
        Get<ComboBox>(fd, "fileNameComboBox").Text = path;
        typeof(FileDialog).GetMethod("OnClickOpenSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(fd, new object[] { null, EventArgs.Empty });
    };

    public static string Write(string name, string text)
    {
        string path = Path.Combine(Dir, name);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
        return path;
    }
}
