/*
 * Tests the picture commands: InsertPDFCmd on a built three-page PDF, checking which pages become
 * images, their size, spacing and pixel width, and that cancel adds nothing; and PasteEmfCmd
 * placing the clipboard picture at the pick.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using OfficeRVT;
using UglyToad.PdfPig.Writer;
using Xunit;

public class PdfTests
{

    [Fact]
    public void InsertPDFCmd_PlacesTheChosenPagesSideBySideAndRefusesOnesPastTheEnd()
    {
        var data = Harness.NewDoc();
        PdfDocumentBuilder b = new PdfDocumentBuilder();
        // Page sizes are in points of 1/72 inch, so the first page is 2 by 4 inches.
        b.AddPage(144, 288);
        b.AddPage(216, 288);
        b.AddPage(288, 144);
        string path = Path.Combine(Harness.Dir, "three.pdf");
        File.WriteAllBytes(path, b.Build());
        Assert.Equal(Result.Succeeded, Harness.Run(new InsertPDFCmd(), data, "1 1\n", f =>
        {
            // Finish stays disabled until a source is given.
            Assert.False(f.Get<Button>("btnFinish").Enabled);
            f.Get<TextBox>("txtSource").Text = path;
            // Page 5 is past the end of a three-page file, so only pages 1 and 3 are expected to
            // be placed.
            f.Get<TextBox>("txtPages").Text = "1,3,5";
            f.Get<ComboBox>("optResolution").SelectedItem = "150";
            f.Press("btnPickOrigin");
        }, f => f.Press("btnFinish")));
        var images = data.All<ImageInstance>().OrderBy(i => i.GetLocation(BoxPlacement.TopLeft).X).ToList();
        Assert.Equal(2, images.Count);
        Assert.Equal(new[] { 1, 3 }, images.Select(i => ((ImageType)data.Doc().GetElement(i.GetTypeId())).PageNumber));
        // 144 points is 2 inches, 2/12 ft.
        Assert.Equal(2 / 12.0, images[0].Width, 6);
        // The second image starts where the first ends: the picked X of 1 plus its 2/12 ft width.
        Assert.Equal(1 + 2 / 12.0, images[1].GetLocation(BoxPlacement.TopLeft).X, 6);
        // Page 3 is 288 points, 4 inches, wide; at 150 dpi that is 4 * 150 = 600 pixels.
        Assert.Equal(600, ((ImageType)data.Doc().GetElement(images[1].GetTypeId())).WidthInPixels);
        int count = data.Doc().Elements.Count();
        Assert.Equal(Result.Cancelled, Harness.Run(new InsertPDFCmd(), data, "1 1\n", f =>
        {
            f.Get<TextBox>("txtSource").Text = path;
            f.Press("btnPickOrigin");
        }, f => f.Press("btnCancel")));
        Assert.Equal(count, data.Doc().Elements.Count());
    }

    [Fact]
    public void PasteEmfCmd_PlacesTheClipboardPictureAtThePickedPoint()
    {
        var data = Harness.NewDoc();
        Clipboard.SetData(DataFormats.EnhancedMetafile, new Bitmap(96, 48));
        Assert.Equal(Result.Succeeded, Harness.Run(new PasteEmfCmd(), data, "2 3\n"));
        ImageInstance img = data.All<ImageInstance>().Single();
        // The top-left corner is expected at the picked point "2 3".
        Assert.Equal("(2, 3)", img.GetLocation(BoxPlacement.TopLeft).ToString());
        Clipboard.Clear();
        // With the clipboard empty and no picks, the command is expected to cancel without opening
        // a form.
        Assert.Equal(Result.Cancelled, Harness.Run(new PasteEmfCmd(), data, ""));
    }
}
