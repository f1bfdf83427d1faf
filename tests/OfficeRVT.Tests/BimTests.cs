/*
 * Tests that a file under a folder mapped in the connector config is linked by a drive-prefixed
 * source, checks as OK, then Modified, then NotRunning once the config is gone, and is linked by
 * its plain path when no config is set.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using OfficeRVT;
using Xunit;

public class BimTests
{
    [Fact]
    public void AFileOnADriveIsLinkedByItsUrlAndCheckedThroughTheConnector()
    {
        var data = Harness.NewDoc();
        string drive = Path.Combine(Harness.Dir, "drive");
        string path = Harness.Write("drive/Project/notes.txt", "On the drive");
        string config = Harness.Write("dc.cfg", "BIM 360=" + drive + "\n");
        // The config maps the name "BIM 360" to the temporary drive folder, so a path under it is
        // expected to become that name plus the relative path.
        Environment.SetEnvironmentVariable("DESKTOP_CONNECTOR_CONFIG", config);
        LinkData link = new LinkData();
        link.SetSource(path);
        Assert.Equal("BIM 360:\\\\Project/notes.txt", link.str_source);
        link.l_time = LinkData.FileTime(path);
        link.str_content = "On the drive";
        PeltaviaUtils.Init(data);
        Harness.Run(new LinksTests.ProxyCmd(() => AddIn1.PasteWithDialog(data.Application.ActiveUIDocument, link, null)), data, "0 0\n", f => f.Press("btnPickOrigin"), f => f.Press("btnFinish"));
        LinkItem item = LinksCmd.MakeLink(data.All<Group>().Single());
        Assert.Equal(link.str_source, item.source);
        Assert.Equal("OK", AddIn1.CheckPaste(data.Doc(), item));
        File.SetLastWriteTime(path, DateTime.Now.AddMinutes(5));
        Assert.Equal("Modified", AddIn1.CheckPaste(data.Doc(), item));
        // Without the config file the connector check is expected to answer NotRunning and write
        // that to the log that NewDoc pointed OFFICE64_LOG at.
        File.Delete(config);
        Assert.Equal("NotRunning", AddIn1.CheckPaste(data.Doc(), item));
        Assert.Contains("BIM360 NotRunning Exception", File.ReadAllText(Path.Combine(Harness.Dir, "office64.log")));
        Environment.SetEnvironmentVariable("DESKTOP_CONNECTOR_CONFIG", null);
        // With the variable cleared, SetSource is expected to keep the path as it is.
        link.SetSource(path);
        Assert.Equal(path, link.str_source);
    }
}
