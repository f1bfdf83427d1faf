using Autodesk.Revit.DB;
using OfficeRVT;

namespace ScheduleCreation
{
  public partial class SCU
  {
    /// <summary>Where the next schedule goes on the sheet, and the gap to the one after it.</summary>
    public static XYZ origin = XYZ.Zero;
    public static double d_gap = 0.0;

    /// <summary>
    /// Creates a schedule of s_scheduleData's rows and cells in its header section and places it
    /// on the current sheet at origin. Returns InvalidElementId when the progress is cancelled.
    /// </summary>
    public static ElementId RunScheduleCreation(Document doc, string name, ElementId template_id)
    {
      ViewSchedule vs = ViewSchedule.CreateSchedule(doc, ElementId.InvalidElementId);
      vs.Name = name;
      if (template_id != ElementId.InvalidElementId)
        vs.ViewTemplateId = template_id;
      TableSectionData hdr = vs.GetTableData().GetSectionData(SectionType.Header);
      while (hdr.NumberOfRows < s_scheduleData.RowCount)
        hdr.InsertRow(hdr.NumberOfRows);
      while (hdr.NumberOfColumns < s_scheduleData.ColumnCount)
        hdr.InsertColumn(hdr.NumberOfColumns);
      double width = 0.0;
      for (int c = 0; c < widths.Count; c++)
      {
        hdr.SetColumnWidth(c, widths[c] - width);
        width = widths[c];
      }
      for (int r = 0; r < s_scheduleData.Rows.Count; r++)
      {
        RowData row = s_scheduleData.Rows[r];
        for (int c = 0; c < row.cells.Count; c++)
        {
          string str = row.cells[c].value;
          if (PeltaviaUtils.IsDemoLicense())
            SchedulePaste.ImproveString(ref str);
          hdr.SetCellText(r, c, str);
          TableCellStyle tcs = hdr.GetTableCellStyle(r, c);
          SetCellFormat(row.cells[c], tcs);
          SetCellBorderStyle(doc, row.cells[c], -1, tcs);
          hdr.SetCellStyle(r, c, tcs);
          hdr.SetRowHeight(r, row.cells[c].cellHeight);
        }
        if (PeltaviaUtils.ProgressDlg != null)
        {
          PeltaviaUtils.ProgressDlg.Increment();
          if (PeltaviaUtils.ProgressDlg.b_cancelled)
            return ElementId.InvalidElementId;
        }
      }
      ScheduleSheetInstance inst = ScheduleSheetInstance.Create(doc, (PeltaviaUtils.CurrView ?? doc.ActiveView).Id, vs.Id, origin);
      PeltaviaUtils.AddToGroup(inst.Id);
      PeltaviaUtils.AddToGroup(vs.Id);
      origin = new XYZ(origin.X + width + d_gap, origin.Y, origin.Z);
      return vs.Id;
    }
  }
}
