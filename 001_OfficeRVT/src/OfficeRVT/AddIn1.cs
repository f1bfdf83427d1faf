/*
 * The add-in's pastes: a paste is drawn from its link data (what was pasted, its options and its
 * origin), grouped, and the link data is kept on the group, so that it can be listed, checked,
 * managed and drawn again from its source.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using BIM360;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ScheduleCreation;
using View = Autodesk.Revit.DB.View;

namespace OfficeRVT
    {
    /// <summary>
    /// The link data that one paste carries on its group (as JSON in the group's comments).
    /// </summary>
    public class LinkData
        {
        /// <summary>
        /// Read accepts only comment text that begins with {"str_source", so this field is kept
        /// first in the class, since Json.NET writes fields in their declaration order by default.
        /// </summary>
        public string str_source = "";         // the file, its Desktop Connector URL, or "" for the clipboard
        public string str_resolvedPath = "";   // the source's local file
        /// <summary>
        /// Null when the source is not known to the Desktop Connector; CheckPaste and UpdatePaste
        /// take the connector's path only when this is set.
        /// </summary>
        public string str_permanentId;         // the Desktop Connector's id of the source
        /// <summary>
        /// Filled by DrawText, DrawTable or DrawImages on every draw, for example "Table 3 x 4",
        /// and shown as the links dialog's description.
        /// </summary>
        public string str_details = "";
        public string str_kind = "Text";       // Text, Table, Image or PDF
        public string str_content = "";        // the text pasted, or the picture's file
        /// <summary>
        /// Null for a paste that has not been through its dialog yet; PasteWithDialog then starts
        /// from the current settings, and OptionsFromJson gives the defaults.
        /// </summary>
        public JObject options;                // the paste's RTF_SETTINGS
        /// <summary>
        /// Set by FileTime; CheckPaste reports Modified unless the source's time now equals this
        /// value exactly.
        /// </summary>
        public long l_time;                    // the source's time when it was pasted, seconds since 1970
        public double d_x, d_y;                // the origin
        /// <summary>
        /// Feet, since the picks are in Revit's internal units; it is used as the text or table
        /// width with the "2 Points" scale, and it sets the PDF's factor.
        /// </summary>
        public double d_width;                 // the distance of two picked points, 0 when none
        public string str_pages = "";          // the PDF's pages, empty for every page
        /// <summary>
        /// Replaced while drawing when a width was picked, so a picked width wins over a typed
        /// factor.
        /// </summary>
        public double d_factor = 1.0;          // the PDF's scale factor

        public static LinkData Read(Group group)
            {
            // The null-conditional operator skips the whole chain for a null group, so a missing
            // group gives null here instead of throwing.
            string str = group?.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS).AsString();
            if (str == null || !str.StartsWith("{\"str_source\""))
                return null;
            // Fields that are absent from the stored JSON keep their initial values.
            return JsonConvert.DeserializeObject<LinkData>(str);
            }

        public void Write(Group group)
            {
            // Setting a parameter needs an open transaction: Draw runs inside its caller's
            // transaction, and SetPath opens its own.
            group.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS).Set(JsonConvert.SerializeObject(this));
            }

        public static long FileTime(string path)
            {
            // Whole seconds since 1970 in UTC; the cast drops the fraction, so a write 1.7 s after
            // that moment gives 1. Callers check that the file exists first.
            return (long)(File.GetLastWriteTimeUtc(path) - new DateTime(1970, 1, 1)).TotalSeconds;
            }

        /// <summary>
        /// A source file; one on a Desktop Connector drive is linked by its URL and permanent id.
        /// </summary>
        public void SetSource(string path)
            {
            // The local path is always kept as the resolved path, even when the source becomes a
            // connector URL.
            string str_id = null, str_url = null;
            str_source = str_resolvedPath = path;
            // Cleared first, so a file that is no longer on a connector drive is checked again by
            // its path.
            str_permanentId = null;
            if (new BIMConnector().GetPermanentIdByPath(path, ref str_id, ref str_url) == BIMStatus.Success)
                {
                str_source = str_url;
                str_permanentId = str_id;
                }
            }
        }

    public class AddIn1
        {
        /// <summary>
        /// Revit works in feet, and display sizes are in millimetres for metric or inches
        /// otherwise; 2.5 mm gives 2.5 / 304.8 ≈ 0.0082 ft. It needs PeltaviaUtils.CachedDoc to be
        /// set.
        /// </summary>
        private static double ToFeet => PeltaviaUtils.CachedDoc.DisplayUnitSystem == DisplayUnit.METRIC ? 1 / 304.8 : 1 / 12.0;

        public static System.ComponentModel.BindingList<ScaleItem> Scales => PeltaviaUtils.CachedDoc.DisplayUnitSystem == DisplayUnit.METRIC ? PeltaviaUtils.scalesMetric : PeltaviaUtils.scalesImperial;

        /// <summary>
        /// Runs PasteDlg over one paste in one transaction: Origin and Scale pick in the view, each
        /// pick and Redraw draw the paste afresh, Apply keeps it and Cancel rolls it all back.
        /// </summary>
        public static unsafe Result PasteWithDialog(UIDocument uidoc, LinkData data, Group old)
            {
            // A local copy: the dialog and RunDialog get its address, which stays valid only while
            // this method runs.
            RTF_SETTINGS set = data.options == null ? *RvtExport.ps_settings : RvtExport.OptionsFromJson(data.options);
            using (PasteDlg dlg = new PasteDlg())
                {
                dlg.SetValues(&set, old != null);
                // The callback tells the dialog which pick is done: Yes marks the origin and No
                // marks the scale's two points.
                return RunDialog(uidoc, data, old, &set, dlg, r => { if (r == DialogResult.Yes) dlg.b_originPicked = true; else dlg.b_scalePicked = true; });
                }
            }

        /// <summary>
        /// The paste's dialog loop. The dialog closes with Yes to pick the origin, No to pick two
        /// points for the width, Retry to redraw, OK to apply and Cancel to drop the paste.
        /// </summary>
        public static unsafe Result RunDialog(UIDocument uidoc, LinkData data, Group old, RTF_SETTINGS* ps_set, Form dlg, Action<DialogResult> picked)
            {
            Document doc = uidoc.Document;
            Group group = old;
            bool b_origin = old != null;
            // One transaction spans the deletion of the old group and every redraw, so Cancel at
            // any point rolls all of them back.
            Transaction t = new Transaction(doc, "OfficeRVT Paste");
            t.Start();
            while (true)
                {
                dlg.DialogResult = DialogResult.None;
                (dlg as PasteDlg)?.EnableDisableItems();
                (dlg as PDFDlg)?.EnableDisableItems();
                DialogResult res = dlg.ShowDialog();
                (dlg as PDFDlg)?.GetValues(data);
                // Written back after every close, so the next Draw and the stored link data both
                // use the dialog's latest values.
                data.options = RvtExport.OptionsToJson(ps_set);
                if (res == DialogResult.Cancel)
                    {
                    t.RollBack();
                    return Result.Cancelled;
                    }
                try
                    {
                    if (res == DialogResult.Yes)
                        {
                        // Pressing Esc during a pick throws OperationCanceledException, which is
                        // caught below to show the dialog again without drawing.
                        XYZ origin = uidoc.Selection.PickPoint("Pick the paste's top-left point");
                        data.d_x = origin.X;
                        data.d_y = origin.Y;
                        b_origin = true;
                        picked(res);
                        }
                    else if (res == DialogResult.No)
                        {
                        XYZ p1 = uidoc.Selection.PickPoint("Pick the first point of the paste's width");
                        // The width is the straight distance between the two picks; points (0,0)
                        // and (3,4) give 5 ft.
                        data.d_width = p1.DistanceTo(uidoc.Selection.PickPoint("Pick the second point of the paste's width"));
                        picked(res);
                        }
                    }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                    {
                    continue;
                    }
                // A new paste is not drawn until its origin is picked, and a PDF is not drawn
                // without a resolved file.
                if (b_origin && (data.str_kind != "PDF" || data.str_resolvedPath != ""))
                    {
                    // Draw deletes the group it is given and returns the new one, so group always
                    // holds the latest drawing.
                    group = Draw(doc, data, group);
                    if (group == null)
                        {
                        // A null group means nothing was drawn or the table's progress was
                        // cancelled, so the whole paste is dropped.
                        t.RollBack();
                        return Result.Cancelled;
                        }
                    }
                if (res == DialogResult.OK)
                    break;
                }
            // Applying makes this paste's scale the current scale name, which later pastes and
            // Auto updates use; nothing is written to the settings file here.
            PeltaviaUtils.StringToChar(RvtExport.ps_settings->str_scale, new string(ps_set->str_scale));
            t.Commit();
            // ExternalManage reads this to learn the applied group.
            PeltaviaUtils.currElem = group;
            return Result.Succeeded;
            }

        /// <summary>
        /// Manages a paste: opens its dialog on its stored options and draws it again. From the
        /// links dialog (b_cmd false) PeltaviaUtils.currLink is left as the paste now is.
        /// </summary>
        public static Result ExternalManage(UIDocument uidoc, ElementId id, bool b_cmd)
            {
            Element elem = uidoc.Document.GetElement(id);
            // The id may be the group itself or one of its members.
            Group group = elem as Group ?? uidoc.Document.GetElement(elem.GroupId) as Group;
            LinkData data = LinkData.Read(group);
            // Failed also when the element is in no group, because Read returns null for a null
            // group.
            if (data == null)
                return Result.Failed;
            // Draw places the paste in PeltaviaUtils.CurrView, so the paste is redrawn in its own
            // view and not in the active one.
            PeltaviaUtils.SetCurrView(group.OwnerViewId.Value);
            // Cleared so that it is a Group below only if the dialog applied a paste during this
            // call.
            PeltaviaUtils.currElem = null;
            Result res = data.str_kind == "PDF" ? InsertPDFCmd.PdfWithDialog(uidoc, data, group) : PasteWithDialog(uidoc, data, group);
            // A redraw makes a new group with new ids, so the list entry is refreshed to match it.
            if (!b_cmd && PeltaviaUtils.currLink != null && PeltaviaUtils.currElem is Group g)
                {
                PeltaviaUtils.currLink.details = data.str_details;
                PeltaviaUtils.currLink.ids = GroupIds(g);
                }
            return res;
            }

        public static List<ElementId> GroupIds(Group g)
            {
            // The group comes first: CheckPaste, UpdatePaste, SetPath and the Delete button all
            // take ids[0] as the group.
            List<ElementId> ids = new List<ElementId> { g.Id };
            ids.AddRange(g.GetMemberIds());
            return ids;
            }

        /// <summary>
        /// Draws a paste from its link data in place of the old one, groups it and stores the
        /// data on the group. Returns null when the user cancels the progress.
        /// </summary>
        public static unsafe Group Draw(Document doc, LinkData data, Group old)
            {
            if (old != null)
                doc.Delete(old.Id);
            // Both clear shared state left from the previous paste, such as
            // PeltaviaUtils.group_ids and SCU's table data.
            PeltaviaUtils.Clear();
            SCU.Clear();
            RTF_SETTINGS set = RvtExport.OptionsFromJson(data.options);
            XYZ origin = new XYZ(data.d_x, data.d_y, 0);
            View view = PeltaviaUtils.CurrView ?? doc.ActiveView;
            // A scale name no longer in the list falls back to the first scale of the current unit
            // system.
            ScaleItem scale = PeltaviaUtils.FindScale(new string(set.str_scale)) ?? Scales[0];
            // The text height for 10-point text, in display units and then in feet: with no map
            // and d_scaleY 0.25, that is 2.5 mm, about 0.0082 ft.
            double d_size = (scale.b_useMap && scale.textSizeMap.ContainsKey(10.0) ? scale.textSizeMap[10.0] : 10 * scale.d_scaleY) * ToFeet;
            double d_spacing = scale.d_colSpacing * ToFeet;
            //
            // The columns' widths in feet; a width of 0 lets the content decide.
            //
            List<double> ad_cols = new List<double>();
            // Stored column widths are divided by 304.8 in both unit systems, so they are taken as
            // millimetres; 50 gives about 0.164 ft.
            if (set.b_splitToColumns != 0)
                for (int i = 0; i < set.j_numColumns; i++)
                    ad_cols.Add(set.ad_columns[i] / 304.8);
            // With no split there is one column: a picked width under "2 Points", else the scale's
            // fixed width, else 0, which sizes to the content.
            if (ad_cols.Count == 0)
                ad_cols.Add(scale.str_name == "2 Points" && data.d_width > 0 ? data.d_width : scale.b_useWidth ? scale.d_width * ToFeet : 0);

            // Any kind other than Text or Table, that is Image or PDF, goes to DrawImages.
            if (data.str_kind == "Text")
                DrawText(doc, data, view, origin, d_size, ad_cols, d_spacing);
            else if (data.str_kind == "Table")
                {
                if (!DrawTable(doc, data, &set, origin, d_size, scale, ad_cols, d_spacing))
                    return null;
                }
            else
                DrawImages(doc, data, &set, view, origin);
            // Nothing was drawn, for example a PDF with no page created, so no group is made and
            // callers roll back.
            if (PeltaviaUtils.group_ids.Count == 0)
                return null;
            Group group = doc.Create.NewGroup(PeltaviaUtils.group_ids);
            // The data now holds the details that the drawing just set.
            data.Write(group);
            return group;
            }

        private static ElementId GetTextNoteType(Document doc, double d_size)
            {
            // The name carries the size in display units to 4 places; ToFeet is below 0.01 only
            // for metric, so 0.0082 ft gives "OfficeRVT 2.5mm".
            string str_name = "OfficeRVT " + Math.Round(d_size / ToFeet, 4) + (ToFeet < 0.01 ? "mm" : "\"");
            Element type = new FilteredElementCollector(doc).OfClass(typeof(TextNoteType)).FirstOrDefault(e => e.Name == str_name);
            // The size is set only when the type is created; an existing type of that name keeps
            // its own size.
            if (type == null)
                {
                type = ((ElementType)doc.GetElement(doc.GetDefaultElementTypeId(ElementTypeGroup.TextNoteType))).Duplicate(str_name);
                type.get_Parameter(BuiltInParameter.TEXT_SIZE).Set(d_size);
                }
            PeltaviaUtils.CurrTNTName = str_name;
            PeltaviaUtils.CurrTNTId = type.Id;
            return type.Id;
            }

        private static void DrawText(Document doc, LinkData data, View view, XYZ origin, double d_size, List<double> ad_cols, double d_spacing)
            {
            // Line endings are normalised, trailing newlines are dropped, and each line becomes
            // one paragraph; empty content gives one empty paragraph.
            string[] paras = data.str_content.Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
            ElementId typeId = GetTextNoteType(doc, d_size);
            // The paragraphs per column, rounded up: 7 paragraphs over 3 columns gives 3, 3 and 1.
            int per = (paras.Length + ad_cols.Count - 1) / ad_cols.Count;
            double x = origin.X;
            // Stops once the paragraphs run out: 2 paragraphs over 3 columns gives per 1 and only
            // two notes.
            for (int c = 0; c < ad_cols.Count && c * per < paras.Length; c++)
                {
                FmtString fs = new FmtString();
                int longest = 1;
                for (int i = c * per; i < Math.Min((c + 1) * per, paras.Length); i++)
                    {
                    // Paragraphs within one note are separated by "\r".
                    if (i > c * per)
                        fs.AddString("\r");
                    fs.AddString(0, paras[i]);
                    longest = Math.Max(longest, paras[i].Length);
                    }
                // A column without a width is estimated from its longest line at 0.6 of the text
                // height per character: 20 characters at 0.0082 ft gives about 0.098 ft. Since
                // longest starts at 1, an empty column still gets a width.
                double width = ad_cols[c] > 0 ? ad_cols[c] : longest * d_size * 0.6;
                // Kept inside the width range that Revit allows for the type.
                width = Math.Min(Math.Max(width, TextElement.GetMinimumAllowedWidth(doc, typeId)), TextElement.GetMaximumAllowedWidth(doc, typeId));
                TextNoteOptions opts = new TextNoteOptions(typeId);
                opts.HorizontalAlignment = HorizontalTextAlignment.Left;
                TextNote note = TextNote.Create(doc, view.Id, new XYZ(x, origin.Y, origin.Z), width, fs, opts);
                PeltaviaUtils.AddText(note.Id);
                PeltaviaUtils.AddToGroup(note.Id);
                // The next column starts after this one's width plus the scale's spacing.
                x += width + d_spacing;
                }
            data.str_details = "Text, " + paras.Length + " paragraphs";
            }

        private static unsafe bool DrawTable(Document doc, LinkData data, RTF_SETTINGS* ps_set, XYZ origin, double d_size, ScaleItem scale, List<double> ad_cols, double d_spacing)
            {
            // Each non-empty line is a row, and tabs split it into cells.
            List<string[]> lines = data.str_content.Replace("\r\n", "\n").Split('\n').Where(l => l.Length > 0).Select(l => l.Split('\t')).ToList();
            // Rows may have fewer cells than the widest one; they keep only their own cells.
            int ncols = lines.Max(l => l.Length);
            double[] natural = new double[ncols];
            foreach (string[] l in lines)
                for (int c = 0; c < l.Length; c++)
                    natural[c] = Math.Max(natural[c], (l[c].Length + 1) * d_size * 0.6 * scale.d_paddingX);
            List<RowData> rows = lines.Select(l => new RowData { cells = l.Select(v => new CellData
                {
                value = v, cellHeight = d_size * scale.d_paddingY, horizontalAlignment = 0,
                fontInfo = new FontInfo { charHeight = d_size * 12 * 72 },
                borders = Enumerable.Range(0, 4).Select(b => new borderInfo { type = 1, width = 0.5 }).ToList()
                }).ToList() }).ToList();
            // Header rows are used only when the header repeats, and there are never more of them
            // than rows.
            int j_header = ps_set->b_repeatHeader != 0 ? Math.Min(ps_set->j_headerRows, rows.Count) : 0;
            // The header rows are shared, and each schedule below draws them above its own part of
            // the body.
            SCU.s_scheduleHeaderData.Rows.AddRange(rows.Take(j_header));
            List<RowData> body = rows.Skip(j_header).ToList();
            // The body rows per schedule, rounded up and at least 1: 10 rows over 3 columns gives
            // 4, 4 and 2. Later schedules may get no rows.
            int per = Math.Max(1, (body.Count + ad_cols.Count - 1) / ad_cols.Count);
            for (int i = 0; i < ad_cols.Count; i++)
                SCU.s_schedulesDataTable[i] = new ScheduleData { Rows = body.Skip(i * per).Take(per).ToList() };

            // The new number comes from the count of schedules already in the model; a split table
            // adds ".1", ".2" and so on.
            string str_name = "OfficeRVT Table " + (new FilteredElementCollector(doc).OfClass(typeof(ViewSchedule)).Count() + 1);
            SCU.origin = origin;
            SCU.d_gap = d_spacing;
            // A progress dialog that the caller already opened, as the links dialog does for
            // several pastes, is reused and not closed here.
            bool b_ownProgress = PeltaviaUtils.ProgressDlg == null;
            if (b_ownProgress)
                PeltaviaUtils.ProgressDlg = new ProgressDlg(rows.Count + j_header * (ad_cols.Count - 1));
            try
                {
                for (int i = 0; i < ad_cols.Count; i++)
                    {
                    // Widths are set again for each schedule because the header rows are shared; a
                    // fixed width is split evenly, so 0.3 ft over 3 cells gives 0.1 ft each.
                    foreach (RowData row in SCU.s_scheduleHeaderData.Rows.Concat(((ScheduleData)SCU.s_schedulesDataTable[i]).Rows))
                        for (int c = 0; c < row.cells.Count; c++)
                            row.cells[c].cellWidth = ad_cols[i] > 0 ? ad_cols[i] / ncols : natural[c];
                    SCU.CreateSchedule(doc, i, ad_cols.Count > 1 ? str_name + "." + (i + 1) : str_name, ElementId.InvalidElementId);
                    if (PeltaviaUtils.ProgressDlg.b_cancelled)
                        return false;
                    }
                }
            finally
                {
                if (b_ownProgress)
                    {
                    PeltaviaUtils.ProgressDlg.Close();
                    PeltaviaUtils.ProgressDlg = null;
                    }
                }
            data.str_details = "Table " + lines.Count + " x " + ncols;
            return true;
            }

        private static unsafe void DrawImages(Document doc, LinkData data, RTF_SETTINGS* ps_set, View view, XYZ origin)
            {
            if (data.str_kind == "Image")
                {
                // An image is imported from the file named in str_content and is placed by its
                // top-left corner.
                ImageType it = ImageType.Create(doc, new ImageTypeOptions(data.str_content, false, ImageTypeSource.Import));
                ImageInstance ii = ImageInstance.Create(doc, view, it.Id, new ImagePlacementOptions(origin, BoxPlacement.TopLeft));
                PeltaviaUtils.AddToGroup(ii.Id);
                data.str_details = "Picture " + it.WidthInPixels + " x " + it.HeightInPixels;
                return;
                }
            // Null means every page, in which case the loop below runs until a page cannot be
            // created.
            List<int> pages = ParsePages(data.str_pages);
            List<int> placed = new List<int>();
            double x = origin.X, d_factor = data.d_factor;
            for (int i = 0; pages == null || i < pages.Count; i++)
                {
                int page = pages == null ? i + 1 : pages[i];
                // j_refType 1 links the PDF and any other value imports it; each page gets its own
                // image type.
                ImageTypeOptions opts = new ImageTypeOptions(data.str_resolvedPath, false, ps_set->j_refType == 1 ? ImageTypeSource.Link : ImageTypeSource.Import);
                opts.PageNumber = page;
                opts.Resolution = ps_set->j_resolution;
                ImageType it;
                try
                    {
                    it = ImageType.Create(doc, opts);
                    }
                catch (Exception)
                    {
                    // With every page requested, the first page that fails is taken as the end of
                    // the file; a listed page that fails is reported and skipped.
                    if (pages == null)
                        break;
                    TaskDialog.Show("Insert PDF", "Page " + page + " is past the last page of " + Path.GetFileName(data.str_resolvedPath) + ".");
                    continue;
                    }
                if (placed.Count == 0 && data.d_width > 0)
                    d_factor = data.d_width / it.Width;
                ImageInstance ii = ImageInstance.Create(doc, view, it.Id, new ImagePlacementOptions(new XYZ(x, origin.Y, origin.Z), BoxPlacement.TopLeft));
                ii.Width = it.Width * d_factor;
                // Pages are laid out left to right, each starting where the last one ends.
                x += ii.Width;
                PeltaviaUtils.AddToGroup(ii.Id);
                placed.Add(page);
                }
            // Only the pages actually placed are listed.
            data.str_details = "PDF, pages " + string.Join(",", placed);
            }

        /// <summary>
        /// The status of a paste's source: OK when unchanged since it was pasted, Modified, Missing,
        /// or the Desktop Connector's status by name.
        /// </summary>
        public static unsafe string CheckPaste(Document doc, LinkItem link)
            {
            Group group = doc.GetElement(link.ids[0]) as Group;
            LinkData data = LinkData.Read(group);
            long l_pasted = 0, l_time = 0, l_diff = 0;
            string str_url = null, str_path = null;
            // A clipboard paste has no source to compare.
            if (data.str_source == "")
                return "No source";
            // The time stored when the paste was made, read through the same path that other
            // callers use.
            Module1.b_rvtLink_extract(group, 0, 0, (long)&l_pasted, 0, 0);
            if (data.str_permanentId != null)
                {
                // The connector returns the source's current time and its local path.
                BIMStatus status = new BIMConnector().CheckFile(data.str_permanentId, ref l_time, ref l_diff, ref str_url, ref str_path);
                if (status != BIMStatus.Success)
                    return status.ToString();
                link.resolvedPath = str_path;
                }
            else if (!File.Exists(data.str_resolvedPath))
                return "Missing";
            else
                l_time = LinkData.FileTime(data.str_resolvedPath);
            // The seconds must match exactly; a source that is older or newer both count as
            // Modified.
            return l_time == l_pasted ? "OK" : "Modified";
            }

        /// <summary>Draws a paste again from its source with its stored options; returns its status.</summary>
        public static unsafe string UpdatePaste(Document doc, LinkItem link)
            {
            Group group = doc.GetElement(link.ids[0]) as Group;
            LinkData data = LinkData.Read(group);
            string str_path = data.str_resolvedPath;
            if (data.str_source == "")
                return "No source";
            if (data.str_permanentId != null)
                {
                // The connector brings the local copy up to date and may return a different local
                // path.
                BIMStatus status = new BIMConnector().SyncFile(data.str_permanentId, ref str_path);
                if (status != BIMStatus.Success)
                    return status.ToString();
                }
            if (!File.Exists(str_path))
                return "Missing";
            data.str_resolvedPath = str_path;
            // Recording the new time makes a following CheckPaste report OK.
            data.l_time = LinkData.FileTime(str_path);
            if (data.str_kind == "Text" || data.str_kind == "Table")
                {
                data.str_content = File.ReadAllText(str_path);
                // The kind follows the new content: a text file that now holds a tab is drawn as a
                // table. Images and PDFs are redrawn from their stored files.
                data.str_kind = data.str_content.Contains("\t") ? "Table" : "Text";
                }
            RTF_SETTINGS set = RvtExport.OptionsFromJson(data.options);
            // With Auto set, the paste takes the current scale, and its stored options are updated
            // to match.
            if (set.b_auto != 0)
                {
                // Auto override: the paste takes the scale last used.
                PeltaviaUtils.StringToChar(set.str_scale, new string(RvtExport.ps_settings->str_scale));
                data.options = RvtExport.OptionsToJson(&set);
                }
            PeltaviaUtils.SetCurrView(group.OwnerViewId.Value);
            Transaction t = new Transaction(doc, "OfficeRVT Update");
            t.Start();
            group = Draw(doc, data, group);
            if (group == null)
                {
                t.RollBack();
                // After a cancel, the paste and its previous status stay as they were.
                return link.status;
                }
            t.Commit();
            // The redraw made a new group, so the stored ids are replaced.
            link.ids = GroupIds(group);
            link.details = data.str_details;
            link.resolvedPath = str_path;
            return "OK";
            }

        /// <summary>Gives a paste a new source file and, with b_update, draws it again from it.</summary>
        public static void SetPath(Document doc, LinkItem link, string str_path, bool b_update)
            {
            Group group = doc.GetElement(link.ids[0]) as Group;
            LinkData data = LinkData.Read(group);
            data.SetSource(str_path);
            Transaction t = new Transaction(doc, "OfficeRVT Path");
            t.Start();
            // The new source is stored before the update or check below, because those read it
            // back from the group.
            data.Write(group);
            t.Commit();
            link.source = data.str_source;
            link.resolvedPath = data.str_resolvedPath;
            link.status = b_update ? UpdatePaste(doc, link) : CheckPaste(doc, link);
            }

        /// <summary>"1,3-5" gives 1, 3, 4, 5; an empty list means every page (null).</summary>
        public static List<int> ParsePages(string str_pages)
            {
            // Null or blank means every page.
            if (string.IsNullOrWhiteSpace(str_pages))
                return null;
            List<int> pages = new List<int>();
            // Empty parts are skipped, so "1,,3" gives 1 and 3.
            foreach (string part in str_pages.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                string[] ends = part.Split('-');
                int first = Convert.ToInt32(ends[0]);
                // "7-" gives just 7, "5-3" adds nothing, and text that is not a number makes
                // Convert.ToInt32 throw.
                int last = ends.Length > 1 && ends[1].Length > 0 ? Convert.ToInt32(ends[1]) : first;
                for (int p = first; p <= last; p++)
                    pages.Add(p);
                }
            return pages;
            }
        }
    }
