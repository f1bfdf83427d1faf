/*
 * Declares the Revit external commands for pasting, each run in a manually managed transaction
 * with manual regeneration. PasteCmd also carries a timing routine that creates 2000 text notes in
 * the active view, stepping down from a picked point. Before any note is made, a size value is
 * clamped to the widths Revit allows for the default text note type.
 */
#region Namespaces
using System.Collections.Generic;
using System.IO;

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
            t = new Transaction(doc, "Test Performance");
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
                    note = TextNote.Create(doc, ((Element)doc.ActiveView).Id, vec, text, opts);
                else
                    {
                    ICollection<ElementId> ids = ElementTransformUtils.CopyElement(doc, note.Id, vec2);
                    }
                }
            t.Commit();
            }
        }

    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public partial class PasteFileCmd : IExternalCommand {}

    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public partial class PasteEmfCmd : IExternalCommand {}

    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public partial class InsertPDFCmd : IExternalCommand {}
    }
