// Stand-in for the Revit API: schedules, their header cells and styles, and their placement on a sheet.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Imitates Revit schedules: a header section and a body section each hold a grid of cell texts
    /// with per-column widths and per-row heights in feet, and a sheet instance places a schedule
    /// on a sheet, with its box hanging below its point and sized from the header's widths and
    /// heights.
    /// </summary>
    public enum SectionType { Header, Body }
    public enum HorizontalAlignmentStyle { Left, Center, Right }
    public enum VerticalAlignmentStyle { Top, Middle, Bottom }

    public class TableCellStyle
    {
        public ElementId BorderLeftLineStyle { get; set; } = ElementId.InvalidElementId;
        public ElementId BorderTopLineStyle { get; set; } = ElementId.InvalidElementId;
        public ElementId BorderRightLineStyle { get; set; } = ElementId.InvalidElementId;
        public ElementId BorderBottomLineStyle { get; set; } = ElementId.InvalidElementId;
        public int TextOrientation { get; set; }
        public string FontName { get; set; } = "Arial";
        public bool IsFontBold { get; set; }
        public bool IsFontItalic { get; set; }
        public bool IsFontUnderline { get; set; }
        public double TextSize { get; set; }
        public HorizontalAlignmentStyle FontHorizontalAlignment { get; set; }
        public VerticalAlignmentStyle FontVerticalAlignment { get; set; }
        public Color BackgroundColor { get; set; }
        public Color TextColor { get; set; }
    }

    public class TableSectionData
    {
        private readonly List<List<string>> m_cells = new List<List<string>> { new List<string> { "" } };
        private readonly List<double> m_widths = new List<double> { 0.25 };
        private readonly List<double> m_heights = new List<double> { 0.02 };
        private readonly Dictionary<Tuple<int, int>, TableCellStyle> m_styles = new Dictionary<Tuple<int, int>, TableCellStyle>();

        public int NumberOfRows => m_cells.Count;
        public int NumberOfColumns => m_widths.Count;

        public void InsertRow(int index)
        {
            m_cells.Insert(index, Enumerable.Repeat("", NumberOfColumns).ToList());
            m_heights.Insert(index, 0.02);
        }

        public void InsertColumn(int index)
        {
            foreach (List<string> row in m_cells)
                row.Insert(index, "");
            m_widths.Insert(index, 0.25);
        }

        public void SetCellText(int row, int col, string text) { m_cells[row][col] = text; }
        public string GetCellText(int row, int col) => m_cells[row][col];
        public void SetColumnWidth(int col, double width) { m_widths[col] = width; }
        public double GetColumnWidth(int col) => m_widths[col];
        public void SetRowHeight(int row, double height) { m_heights[row] = height; }
        public double GetRowHeight(int row) => m_heights[row];
        public void SetCellStyle(int row, int col, TableCellStyle style) { m_styles[Tuple.Create(row, col)] = style; }

        public TableCellStyle GetTableCellStyle(int row, int col)
        {
            return m_styles.TryGetValue(Tuple.Create(row, col), out TableCellStyle s) ? s : new TableCellStyle();
        }
    }

    public class TableData
    {
        private readonly TableSectionData m_header = new TableSectionData();
        private readonly TableSectionData m_body = new TableSectionData();
        public TableSectionData GetSectionData(SectionType s) => s == SectionType.Header ? m_header : m_body;
    }

    public class ViewSchedule : View
    {
        private readonly TableData m_table = new TableData();
        public ElementId ViewTemplateId { get; set; } = ElementId.InvalidElementId;

        /// <summary>
        /// categoryId is ignored in this stub and every schedule gets the name "Schedule", whereas
        /// in Revit the category decides what the schedule lists.
        /// </summary>
        public static ViewSchedule CreateSchedule(Document doc, ElementId categoryId)
        {
            return doc.Add(new ViewSchedule { Name = "Schedule" });
        }

        public TableData GetTableData() => m_table;

        public override string Describe()
        {
            TableSectionData h = m_table.GetSectionData(SectionType.Header);
            var rows = Enumerable.Range(0, h.NumberOfRows).Select(r => string.Join("|", Enumerable.Range(0, h.NumberOfColumns).Select(c => h.GetCellText(r, c))));
            return "\"" + Name + "\" " + h.NumberOfRows + " x " + h.NumberOfColumns + ", width " + Enumerable.Range(0, h.NumberOfColumns).Sum(h.GetColumnWidth).ToString("0.####") + " ft: " + string.Join(" / ", rows);
        }
    }

    public class ScheduleSheetInstance : Element
    {
        private XYZ m_point;
        public ElementId ScheduleId { get; private set; }

        public XYZ Point
        {
            get => m_point;
            set { XYZ old = m_point; Document.Log(() => m_point = old); m_point = value; }
        }

        public static ScheduleSheetInstance Create(Document doc, ElementId viewSheetId, ElementId scheduleId, XYZ origin)
        {
            if (!(doc.GetElement(viewSheetId) is ViewSheet) || !(doc.GetElement(scheduleId) is ViewSchedule))
                throw new ArgumentException("A schedule is placed on a sheet.");
            ScheduleSheetInstance inst = doc.Add(new ScheduleSheetInstance { OwnerViewId = viewSheetId, ScheduleId = scheduleId });
            inst.Point = origin;
            return inst;
        }

        internal override void Move(XYZ v) { Point = Point + v; }

        internal override double[] Box()
        {
            TableSectionData h = ((ViewSchedule)Document.GetElement(ScheduleId)).GetTableData().GetSectionData(SectionType.Header);
            double w = Enumerable.Range(0, h.NumberOfColumns).Sum(h.GetColumnWidth), ht = Enumerable.Range(0, h.NumberOfRows).Sum(h.GetRowHeight);
            return new[] { Point.X, Point.Y - ht, Point.X + w, Point.Y };
        }

        public override string Describe() => "schedule " + ScheduleId + " at " + Point;
    }
}
