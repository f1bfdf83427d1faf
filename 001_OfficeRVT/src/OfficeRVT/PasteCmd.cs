/*
 * Declares the Revit external commands for pasting, each run in a manually managed transaction
 * with manual regeneration. PasteCmd also carries a timing routine that creates 2000 text notes in
 * the active view, stepping down from a picked point. Before any note is made, a size value is
 * clamped to the widths Revit allows for the default text note type.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

using System.Security;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.ApplicationServices;
#endregion

namespace OfficeRVT
    {
    /// <summary>
    /// Revit recognizes this class as a Command eligible class by the IExternalCommand base interface.
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public partial class PasteCmd : IExternalCommand
        {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
            PeltaviaUtils.Init(commandData);
            string str_text = Clipboard.GetText();
            if (String.IsNullOrEmpty(str_text))
                {
                TaskDialog.Show("Paste", "The clipboard holds no text to paste.");
                return Result.Cancelled;
                }
            LinkData data = new LinkData();
            data.str_content = str_text;
            data.str_kind = str_text.Contains("\t") ? "Table" : "Text";
            return AddIn1.PasteWithDialog(commandData.Application.ActiveUIDocument, data, null);
            }

        //this method is used for debugging puposes only
        public void testPerformance(UIDocument uidoc)
            {
            Document doc = PeltaviaUtils.CachedDoc;

            // If the user presses Esc, PickPoint throws an OperationCanceledException, which
            // leaves the method before any transaction starts.
            XYZ origin = uidoc.Selection.PickPoint("Please pick paste origin");

            // Gives 0.06, which is compared below with widths in Revit's internal units (feet).
            double textSize = 60 / 1000.0;

            // set minimum width according to font size

            ElementId textTypeId = doc.GetDefaultElementTypeId(ElementTypeGroup.TextNoteType);
            double min_width = TextElement.GetMinimumAllowedWidth(doc, textTypeId);
            double max_width = TextElement.GetMaximumAllowedWidth(doc, textTypeId);
            // Clamps into [min_width, max_width]: a value below the minimum is raised to it, and
            // one above the maximum is lowered to it.
            if (textSize < min_width)
                textSize = min_width;
            else if (textSize > max_width)
                textSize = max_width;

            Transaction t = null;
            TextNote note = null;
            using (t = new Transaction(doc, "Test Performance"))
                {
                // One transaction wraps all 2000 notes, so they are committed together and undo as one
                // step.
                t.Start();

                for (int i = 0; i < 2000; ++i)
                    {
                    // Each note sits 0.03 feet below the previous one, so note 100 lands 3 feet under
                    // the origin.
                    XYZ vec = new XYZ(origin.X, origin.Y - ( i ) * 0.03, origin.Z);
                    XYZ vec2 = new XYZ (0,- ( i ) * 0.03, 0);

                    TextNoteOptions opts = new TextNoteOptions(textTypeId);
                    opts.HorizontalAlignment = HorizontalTextAlignment.Left;

                    string text = "test test test test test";

                    if ( i >= 0)
                        note = TextNote.Create(doc, doc.ActiveView.Id, vec, text, opts);
                    else
                        {
                        ICollection<ElementId> ids = ElementTransformUtils.CopyElement(doc, note.Id, vec2);
                        }
                    }
                t.Commit();
                }
            }
        }

    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public partial class PasteFileCmd : IExternalCommand
        {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
            PeltaviaUtils.Init(commandData);
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Paste from file";
            ofd.Filter = "Text files (*.txt;*.csv;*.tsv)|*.txt;*.csv;*.tsv";
            if (ofd.ShowDialog() != DialogResult.OK)
                return Result.Cancelled;
            LinkData data = new LinkData();
            data.SetSource(ofd.FileName);
            data.l_time = LinkData.FileTime(ofd.FileName);
            data.str_content = File.ReadAllText(ofd.FileName);
            data.str_kind = data.str_content.Contains("\t") ? "Table" : "Text";
            return AddIn1.PasteWithDialog(commandData.Application.ActiveUIDocument, data, null);
            }
        }

    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public partial class PasteEmfCmd : IExternalCommand
        {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
            PeltaviaUtils.Init(commandData);
            UIDocument uidoc = commandData.Application.ActiveUIDocument;
            // An enhanced metafile where Windows gives one, else the picture the clipboard holds.
            Image img = Clipboard.GetData(DataFormats.EnhancedMetafile) as Image ?? Clipboard.GetImage();
            if (img == null)
                {
                TaskDialog.Show("Paste picture", "The clipboard holds no picture to paste.");
                return Result.Cancelled;
                }
            LinkData data = new LinkData();
            data.str_kind = "Image";
            data.str_content = Path.Combine(Path.GetTempPath(), "OfficeRVT_" + Guid.NewGuid().ToString("N") + ".png");
            img.Save(data.str_content, ImageFormat.Png);
            unsafe
                {
                data.options = RvtExport.OptionsToJson(RvtExport.ps_settings);
                }
            try
                {
                XYZ origin = uidoc.Selection.PickPoint("Pick the picture's top-left point");
                data.d_x = origin.X;
                data.d_y = origin.Y;
                }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                return Result.Cancelled;
                }
            Transaction t = new Transaction(uidoc.Document, "OfficeRVT Paste picture");
            t.Start();
            AddIn1.Draw(uidoc.Document, data, null);
            t.Commit();
            return Result.Succeeded;
            }
        }

    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public partial class InsertPDFCmd : IExternalCommand
        {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
            PeltaviaUtils.Init(commandData);
            LinkData data = new LinkData();
            data.str_kind = "PDF";
            return PdfWithDialog(commandData.Application.ActiveUIDocument, data, null);
            }

        public static unsafe Result PdfWithDialog(UIDocument uidoc, LinkData data, Group old)
            {
            RTF_SETTINGS set = data.options == null ? *RvtExport.ps_settings : RvtExport.OptionsFromJson(data.options);
            using (PDFDlg dlg = new PDFDlg())
                {
                dlg.SetValues(&set, data, old != null);
                return AddIn1.RunDialog(uidoc, data, old, &set, dlg, r => { if (r == DialogResult.Yes) dlg.b_originPicked = true; });
                }
            }
        }
    }
