/*
 * Holds the shared state and helpers for putting formatted text and tables into a Revit document,
 * plus the types that carry table data into Revit schedules. PeltaviaUtils keeps static fields:
 * the document, the views, the window handle and the lists of created element ids. Init fills
 * them, and most other helpers read them afterwards. FmtString builds up text and records the
 * offsets where styles or list types change. Table cells are stored as ScheduleData rows, filed by
 * key in SCU.s_schedulesDataTable. CreateSchedule then picks one, measures its column edges in
 * FindColumnCount and hands it to RunScheduleCreation, which reads the static s_scheduleData and
 * widths. ProgressDlg lets that loop report progress and be cancelled, and the two Clear methods
 * reset the shared state between runs.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using OfficeRVT;
using ScheduleCreation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using View = Autodesk.Revit.DB.View;

namespace vc.cppcli.modopts
{
  internal class ThisPointer
  {
    public ThisPointer()
    {
    }
  }
}
namespace OfficeRVT
{
  public partial class ProgressDlg : Form
  {
    /// <summary>
    /// Set only by the Cancel button. Long loops such as RunScheduleCreation poll it after each
    /// Increment and stop when it is true.
    /// </summary>
    public bool b_cancelled;
    private Container components;
    private ProgressBar progressBar;
    private Button btnCancel;
    /// <summary>
    /// Sets the bar to run from 0 to max and shows the form modelessly, so the caller keeps
    /// running. If InitializeComponent or Show throws, the finally block disposes the half-built
    /// form before the exception leaves the constructor.
    /// </summary>
    public ProgressDlg(int max)
    {
      bool initialized = false;
      try
      {
        this.InitializeComponent();
        this.progressBar.Minimum = 0;
        this.progressBar.Maximum = max;
        this.progressBar.Value = 0;
        this.b_cancelled = false;
        this.Show();
        initialized = true;
      }
      finally
      {
        if (!initialized)
          base.Dispose(true);
      }
    }

    /// <summary>
    /// Steps the bar by one but stops at Maximum, so extra calls can't raise an out-of-range error.
    /// Application.DoEvents pumps pending window messages; without it a click on Cancel would not
    /// reach btnCancel_Click while the caller's loop runs.
    /// </summary>
    public void Increment()
    {
      if (this.progressBar.Value < this.progressBar.Maximum)
      {
        ++this.progressBar.Value;
      }
      Application.DoEvents();
      GC.KeepAlive(this);
    }

    private void DisposeComponents()
    {
      if (this.components != null)
        this.components.Dispose();
      GC.KeepAlive(this);
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
      this.b_cancelled = true;
    }

    private void InitializeComponent()
    {
      this.progressBar = new System.Windows.Forms.ProgressBar();
      this.btnCancel = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // progressBar
      // 
      this.progressBar.Location = new System.Drawing.Point(12, 12);
      this.progressBar.Name = "progressBar";
      this.progressBar.Size = new System.Drawing.Size(300, 23);
      this.progressBar.TabIndex = 0;
      // 
      // btnCancel
      // 
      this.btnCancel.Location = new System.Drawing.Point(237, 45);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 1;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // ProgressDlg
      // 
      this.ClientSize = new System.Drawing.Size(324, 80);
      this.Controls.Add(this.progressBar);
      this.Controls.Add(this.btnCancel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "ProgressDlg";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Pasting...";
      this.ResumeLayout(false);
    }

    /// <summary>
    /// With disposing true, the owned components are released first and the base form is disposed
    /// in the finally block even if that throws. On the finalizer path only the base class cleans
    /// up.
    /// </summary>
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        try
        {
          this.DisposeComponents();
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
        base.Dispose(false);
    }
  }
}
/// <summary>
/// Holds a named set of text layout settings. Each is either one vertical scale or a lookup map of
/// text sizes, chosen by b_useMap.
/// </summary>
public class ScaleItem
{
  private string _name;
  private string _scale;
  private double _scaleY;
  private double _paddingX;
  private double _paddingY;
  private double _width;
  private double _colSpacing;
  public bool b_useMap;
  public bool b_useWidth;
  public bool b_useColSpacing;
  /// <summary>
  /// Maps a key to a text size. ResetToDefaults fills eight entries with the same keys, 9 to 18, in
  /// both unit systems; only the values differ.
  /// </summary>
  public Dictionary<double, double> textSizeMap;

  /// <summary>
  /// A positive i_scale is appended to the default name, so 3 gives "Unnamed Scale 3". Zero or a
  /// negative number leaves plain "Unnamed Scale".
  /// </summary>
  public ScaleItem(int i_scale, [MarshalAs(UnmanagedType.U1)] bool b_metric)
  {
    this.str_name = "Unnamed Scale";
    if (i_scale > 0)
      this.str_name = this.str_name + " " + i_scale.ToString();
    this.ResetToDefaults(b_metric);
  }

  /// <summary>
  /// Copies every setting and builds a new dictionary for textSizeMap, so later edits to either
  /// item's map don't affect the other. str_scale is rebuilt, showing "See Map" when the map is in
  /// use and the scale number otherwise.
  /// </summary>
  public ScaleItem(ScaleItem other)
  {
    this.str_name = other.str_name;
    this.d_scaleY = other.d_scaleY;
    this.d_paddingX = other.d_paddingX;
    this.d_paddingY = other.d_paddingY;
    this.d_width = other.d_width;
    this.d_colSpacing = other.d_colSpacing;
    this.b_useMap = other.b_useMap;
    this.b_useWidth = other.b_useWidth;
    this.b_useColSpacing = other.b_useColSpacing;
    this.str_scale = !this.b_useMap ? Convert.ToString(this.d_scaleY) : "See Map";
    this.textSizeMap = new Dictionary<double, double>(other.textSizeMap);
  }

  /// <summary>
  /// Starts with map mode on, width and column spacing off, and padding 1.3 on both axes. Metric
  /// gets scale 0.25, width 150 and spacing 25; imperial gets 0.01, 6 and 1. textSizeMap is
  /// replaced rather than cleared, so a dictionary shared with another object keeps its old
  /// entries.
  /// </summary>
  public void ResetToDefaults([MarshalAs(UnmanagedType.U1)] bool b_metric)
  {
    this.b_useMap = true;
    this.b_useWidth = false;
    this.b_useColSpacing = false;
    this.d_paddingX = 1.3;
    this.d_paddingY = 1.3;
    this.textSizeMap = new Dictionary<double, double>();
    if (b_metric)
    {
      this.d_scaleY = 0.25;
      this.str_scale = Convert.ToString(this.d_scaleY);
      this.d_width = 150.0;
      this.d_colSpacing = 25.0;
      this.textSizeMap.Add(9.0, 2.5);
      this.textSizeMap.Add(10.0, 2.5);
      this.textSizeMap.Add(11.0, 3.0);
      this.textSizeMap.Add(11.5, 3.0);
      this.textSizeMap.Add(12.0, 3.5);
      this.textSizeMap.Add(14.0, 3.5);
      this.textSizeMap.Add(16.0, 4.0);
      this.textSizeMap.Add(18.0, 5.0);
    }
    else
    {
      this.d_scaleY = 0.01;
      this.str_scale = Convert.ToString(this.d_scaleY);
      this.d_width = 6.0;
      this.d_colSpacing = 1.0;
      this.textSizeMap.Add(9.0, 0.09375);
      this.textSizeMap.Add(10.0, 0.09375);
      this.textSizeMap.Add(11.0, 0.125);
      this.textSizeMap.Add(11.5, 0.125);
      this.textSizeMap.Add(12.0, 0.15625);
      this.textSizeMap.Add(14.0, 0.15625);
      this.textSizeMap.Add(16.0, 0.1875);
      this.textSizeMap.Add(18.0, 0.1875);
    }
    GC.KeepAlive(this);
  }

  /// <summary>
  /// Both directions build a new dictionary, so the item and the shared PeltaviaUtils.currMap never
  /// point at the same instance.
  /// </summary>
  public void FromCurrMap()
  {
    this.textSizeMap = new Dictionary<double, double>(PeltaviaUtils.currMap);
  }

  public void ToCurrMap()
  {
    PeltaviaUtils.currMap = new Dictionary<double, double>(this.textSizeMap);
  }

  public string str_name
  {
    get => this._name;
    set => this._name = value;
  }

  public string str_scale
  {
    get => this._scale;
    set => this._scale = value;
  }

  public double d_scaleY
  {
    get => this._scaleY;
    set => this._scaleY = value;
  }

  public double d_paddingX
  {
    get => this._paddingX;
    set => this._paddingX = value;
  }

  public double d_paddingY
  {
    get => this._paddingY;
    set => this._paddingY = value;
  }

  public double d_width
  {
    get => this._width;
    set => this._width = value;
  }

  public double d_colSpacing
  {
    get => this._colSpacing;
    set => this._colSpacing = value;
  }
}
/// <summary>
/// Plain data record. The constructor creates both id lists, so they start empty rather than null;
/// the other fields stay at their defaults until a caller sets them.
/// </summary>
public class LinkItem
{
  public string source;
  public string resolvedPath;
  public string details;
  public string status;
  public bool b_deleted;
  public int j_gg;
  public View view;
  public XYZ min;
  public XYZ max;
  public List<ElementId> ids;
  public List<ElementId> ids1;

  public LinkItem()
  {
    this.ids = new List<ElementId>();
    this.ids1 = new List<ElementId>();
  }
}
public class PeltaviaUtils
{
  public static int j_revitVersion;
  public static Document CachedDoc;
  public static View ActiveView;
  public static View CurrView;
  /// <summary>
  /// Stays null unless a caller assigns a dialog; RunScheduleCreation checks for null before
  /// reporting progress.
  /// </summary>
  public static OfficeRVT.ProgressDlg ProgressDlg;
  public static string CurrTNTName = null;
  public static ElementId CurrTNTId = null;
  public static ElementId SmallTNTId = null;
  public static ElementId NormalTNTId = null;
  public static ElementId HeaderTNTId = null;
  public static IntPtr RevitHandle = IntPtr.Zero;
  public static LinkItem currLink = null;
  public static Element currElem = null;
  /// <summary>
  /// Text-size map being edited at the moment, exchanged with ScaleItem through FromCurrMap and
  /// ToCurrMap.
  /// </summary>
  public static Dictionary<double, double> currMap = new Dictionary<double, double>();
  /// <summary>
  /// AddLine, AddText and AddToGroup add to these lists, and Clear empties them.
  /// </summary>
  public static List<ElementId> line_ids = new List<ElementId>();
  public static List<ElementId> text_ids = new List<ElementId>();
  public static List<ElementId> group_ids = new List<ElementId>();
  /// <summary>
  /// FindScale searches one of these two lists, chosen by the document's display unit system.
  /// </summary>
  public static BindingList<ScaleItem> scalesMetric = new BindingList<ScaleItem>();
  public static BindingList<ScaleItem> scalesImperial = new BindingList<ScaleItem>();

  /// <summary>
  /// Resets only the collected id lists and the current text type name and id. The document, the
  /// views, the Small, Normal and Header type ids and the scale lists keep their values.
  /// </summary>
  public static void Clear()
  {
    PeltaviaUtils.line_ids.Clear();
    PeltaviaUtils.text_ids.Clear();
    PeltaviaUtils.group_ids.Clear();
    PeltaviaUtils.CurrTNTName = null;
    PeltaviaUtils.CurrTNTId = null;
  }

  public static long GetID(ElementId id)
  {
    return id.Value;
  }

  public static void AddLine(ElementId id) => PeltaviaUtils.line_ids.Add(id);

  public static void AddText(ElementId id) => PeltaviaUtils.text_ids.Add(id);

  public static void AddToGroup(ElementId id) => PeltaviaUtils.group_ids.Add(id);

  /// <summary>
  /// Must run before any helper that reads CachedDoc or CurrView, such as FindScale, SetCurrView or
  /// RunScheduleCreation. CurrView starts equal to the active graphical view.
  /// </summary>
  public static void Init(ExternalCommandData cmdData)
  {
    PeltaviaUtils.CachedDoc = cmdData.Application.ActiveUIDocument.Document;
    PeltaviaUtils.ActiveView = cmdData.Application.ActiveUIDocument.ActiveGraphicalView;
    PeltaviaUtils.CurrView = PeltaviaUtils.ActiveView;
    PeltaviaUtils.RevitHandle = cmdData.Application.MainWindowHandle;
    RvtExport.ptcSettingsReadAll();
  }

  // No licence can be activated (ManageLicense), so this build always runs on the demo licence.
  [return: MarshalAs(UnmanagedType.U1)]
  public static bool IsDemoLicense()
  {
    return true;
  }

  /// <summary>
  /// Only shows a message and returns 0; it changes no licence state.
  /// </summary>
  public static int ManageLicense()
  {
    TaskDialog.Show("OfficeRVT licence", "No licence can be activated. OfficeRVT runs with the demo licence, which masks part of the pasted text.");
    return 0;
  }

  public static void HelpAbout()
  {
    TaskDialog.Show("About OfficeRVT", "OfficeRVT " + Assembly.GetExecutingAssembly().GetName().Version + "\nLicence: " + (IsDemoLicense() ? "demo licence" : "licensed"));
  }

  /// <summary>
  /// The cast with as leaves CurrView null when the element is not a View; RunScheduleCreation then
  /// falls back to the document's active view.
  /// </summary>
  public static void SetCurrView(long id)
  {
    PeltaviaUtils.CurrView = PeltaviaUtils.CachedDoc.GetElement(new ElementId(id)) as View;
  }

  /// <summary>
  /// Escapes the pattern, turns the escaped ? into any single character and the escaped * into any
  /// run of characters, then anchors both ends. For example, "A?b*" becomes "^A.b.*$", so a partial
  /// match anywhere in the text is not enough.
  /// </summary>
  public static string WildCardToRegular(string value)
  {
    return "^" + Regex.Escape(value).Replace("\\?", ".").Replace("\\*", ".*") + "$";
  }

  /// <summary>
  /// Returns the first item whose name matches exactly, with case counting, in the list for the
  /// document's unit system. If nothing matches it returns null.
  /// </summary>
  public static ScaleItem FindScale(string name)
  {
    if (PeltaviaUtils.CachedDoc.DisplayUnitSystem == DisplayUnit.METRIC)
    {
      foreach (ScaleItem current in PeltaviaUtils.scalesMetric)
      {
        if (current.str_name == name)
          return current;
      }
    }
    else
    {
      foreach (ScaleItem current in PeltaviaUtils.scalesImperial)
      {
        if (current.str_name == name)
          return current;
      }
    }
    return null;
  }

  /// <summary>
  /// Builds the path of the PDF next to the executing assembly: it unescapes the CodeBase URI path,
  /// takes its folder and appends the file name. It then passes an ANSI copy of the path to
  /// Module1.j_OSOpenFile and frees that copy afterwards.
  /// </summary>
  public static unsafe void HelpContents()
  {
    UriBuilder uriBuilder = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
    string path = Path.GetDirectoryName(Uri.UnescapeDataString(uriBuilder.Path)) + "\\officeRV.pdf";
    sbyte* ptr = (sbyte*) Marshal.StringToHGlobalAnsi(path).ToPointer();
    Module1.j_OSOpenFile(ptr);
    Marshal.FreeHGlobal((IntPtr) (void*) ptr);
  }

  /// <summary>
  /// Returns false for a null str without touching the buffer. Otherwise it reports whether str
  /// differed, ignoring case, from the buffer's earlier content, and then copies str into
  /// pc_string.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  public static unsafe bool StringToChar(sbyte* pc_string, string str)
  {
    if (str == null)
      return false;
    sbyte* numPtr = (sbyte*) Marshal.StringToHGlobalAnsi(str).ToPointer();
    bool flag = Module1.strcmpi(numPtr, pc_string) != 0;
    Module1.strcpy(pc_string, numPtr);
    Marshal.FreeHGlobal((IntPtr) (void*) numPtr);
    return flag;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  public static bool ConvertUnits()
  {
    return true;
  }
}

namespace OfficeRVT
{
  /// <summary>
  /// Builds up text while keeping, for each style bit and for lists, the character offsets where a
  /// change starts. Each offset is the length of the text just before the next piece is added.
  /// </summary>
  public class FmtString
  {
    private string _str = "";

    /// <summary>
    /// Counts word boundaries across all AddString calls and drives the masking of every fourth
    /// word.
    /// </summary>
    private int i_word = 0;

    private int j_prev_style = 0;

    private int j_prev_type = 0;
    
    private List<int> ai_italics = new List<int>();
    private List<int> ai_bold = new List<int>();
    private List<int> ai_allcaps = new List<int>();
    private List<int> ai_underline = new List<int>();
    private List<int> ai_subscript = new List<int>();
    private List<int> ai_superscript = new List<int>();
    private List<ListType> aj_listType = new List<ListType>();
    private List<int> ai_list = new List<int>();
    private List<int> aj_listStart = new List<int>();

    public static implicit operator string(FmtString s)
    {
      return s._str;
    }

    public string Str()
    {
      return this._str;
    }

    public void AddString(string str)
    {
      this._str = this._str + str;
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Style bits are 1 bold, 2 italics, 4 underline, 8 all caps, 16 subscript and 32 superscript.
    /// XOR with the previous style finds the bits that changed and records the current offset for
    /// each. For example, going from style 1 to style 3 records only an italics offset. An empty
    /// str records nothing, leaves j_prev_style unchanged and returns 0. Otherwise the return value
    /// is str.Length, even if characters were masked.
    /// </summary>
    public int AddString(int j_style, string str)
    {
      int num;
      if (str.Length == 0)
      {
        GC.KeepAlive((object) this);
        num = 0;
      }
      else
      {
        if (((j_style ^ this.j_prev_style) & 2) != 0)
          this.ai_italics.Add(this._str.Length);
        if (((j_style ^ this.j_prev_style) & 1) != 0)
          this.ai_bold.Add(this._str.Length);
        if (((j_style ^ this.j_prev_style) & 4) != 0)
          this.ai_underline.Add(this._str.Length);
        if (((j_style ^ this.j_prev_style) & 8) != 0)
          this.ai_allcaps.Add(this._str.Length);
        if (((j_style ^ this.j_prev_style) & 16) != 0)
          this.ai_subscript.Add(this._str.Length);
        if (((j_style ^ this.j_prev_style) & 32) != 0)
          this.ai_superscript.Add(this._str.Length);
        // IsDemoLicense returns true, so this branch always runs. Letters and digits of a word are
        // replaced with '*' while i_word is a multiple of 4. A run of whitespace or punctuation
        // moves i_word on by one. Starting fresh, "ab cd ef gh ij" becomes "** cd ef gh **". The
        // run flag is local, so a separator at the start of a new call counts again even if the
        // previous call ended with one.
        if (PeltaviaUtils.IsDemoLicense())
        {
          StringBuilder stringBuilder = new StringBuilder(str);
          bool flag = false;
          for (int index = 0; index < stringBuilder.Length; ++index)
          {
            if (char.IsLetterOrDigit(str, index) && this.i_word % 4 == 0)
              stringBuilder[index] = '*';
            if (char.IsWhiteSpace(str, index) || char.IsPunctuation(str, index))
            {
              if (!flag)
                ++this.i_word;
              flag = true;
            }
            else
              flag = false;
          }
          this._str = this._str + stringBuilder.ToString();
        }
        else
          this._str = this._str + str;
        this.j_prev_style = j_style;
        int length = str.Length;
        GC.KeepAlive((object) this);
        num = length;
      }
      return num;
    }

    public int Length()
    {
      int length = this._str.Length;
      GC.KeepAlive(this);
      return length;
    }

    /// <summary>
    /// When the type changes and the previous type was not 0, a start other than 1 returns true:
    /// nothing is recorded and j_prev_type is kept. In every other case the method returns false,
    /// and any change of type records the offset, type and start.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool SetListType(ListType type, int start)
    {
      if ((int) type != this.j_prev_type)
      {
        if (start != 1 && this.j_prev_type != 0)
          return true;
        this.ai_list.Add(this._str.Length);
        this.aj_listType.Add(type);
        this.aj_listStart.Add(start);
      }
      this.j_prev_type = (int) type;
      return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool IsEmpty()
    {
      bool flag = string.IsNullOrWhiteSpace(this._str);
      GC.KeepAlive(this);
      return flag;
    }
  }
}

namespace ScheduleCreation
{
  public class FontInfo
  {
    public string typeName = null;
    public double charHeight = 0.0;
    public int family = 0;
    public int pitch = 0;
    public int charset = 0;
  }

  /// <summary>
  /// The position of an entry in CellData.borders sets its side in SetCellBorderStyle: 0 left, 1
  /// top, 2 right, 3 bottom.
  /// </summary>
  public class borderInfo
  {
    public double width = 0.0;
    public double space = 0.0;
    public uint color = 0;
    public int type = 0;
  }

  public class ScheduleData
  {
    private int _rowCount = 0;
    private int _columnCount = 0;
    public List<RowData> Rows = new List<RowData>();

    public int RowCount
    {
      get => this._rowCount;
      set => this._rowCount = value;
    }

    public int ColumnCount
    {
      get => this._columnCount;
      set => this._columnCount = value;
    }
  }

  public class RowData
  {
    public List<CellData> cells = new List<CellData>();
  }

  /// <summary>
  /// Alignment codes run 0, 1, 2, meaning left, center, right for horizontal and top, middle,
  /// bottom for vertical; other values fall back to centered or middle. A flag such as bold or
  /// italic counts as on only when it equals 1.
  /// </summary>
  public class CellData
  {
    public Color bgColor = null;
    public Color txtColor = null;
    public string value = string.Empty;
    public int verticalAlignment = 1;
    public int wordWrap = 0;
    public double cellWidth = 1.0;
    public double cellHeight = 1.0;
    public double textheight = 1.0;
    public int vertNum = 1;
    public int vertColNum = 1;
    public int empty = 0;
    public int horizontalAlignment = 1;
    public int italic = 0;
    public int bold = 0;
    public int underline = 0;
    public int style = 0;
    public int allcaps = 0;
    public int merged = 0;
    public int indent = 0;
    public int vertical = 0;
    public FontInfo fontInfo = new FontInfo();
    public List<borderInfo> borders = new List<borderInfo>();
    public short orientation = 0;
  }

  public partial class SCU
  {
    public static ScheduleData s_scheduleData = new ScheduleData();
    public static ElementId scheduleId = ElementId.InvalidElementId;
    public static ScheduleData s_scheduleHeaderData = new ScheduleData();
    /// <summary>
    /// Keyed by the i_col value that CreateSchedule is given; each entry holds a ScheduleData.
    /// </summary>
    public static Hashtable s_schedulesDataTable = new Hashtable();
    public static List<ElementId> s_scheduleIds = new List<ElementId>();
    /// <summary>
    /// Sorted right-edge positions of the columns, measured from the table's left side and rebuilt
    /// by FindColumnCount for each schedule.
    /// </summary>
    public static List<double> widths = new List<double>();

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool CompareBackground(CellData cell1, CellData cell2)
    {
      if (cell1.bgColor == null && cell2.bgColor == null)
        return true;
      return cell1.bgColor != null && cell2.bgColor != null && (cell1.bgColor.Red - cell2.bgColor.Red) * (cell1.bgColor.Red - cell2.bgColor.Red) + (cell1.bgColor.Blue - cell2.bgColor.Blue) * (cell1.bgColor.Blue - cell2.bgColor.Blue) + (cell1.bgColor.Green - cell2.bgColor.Green) * (cell1.bgColor.Green - cell2.bgColor.Green) < 100.0;
    }

    /// <summary>
    /// i_brdr -1 applies every border, and any other value applies only that index. Entries past
    /// index 3 match no case and are skipped, as are borders for which GetLineStyle returns null.
    /// </summary>
    public static void SetCellBorderStyle(Document doc, CellData cellData, int i_brdr, TableCellStyle tcs)
    {
      for (int index = 0; index < cellData.borders.Count; ++index)
      {
        if (i_brdr == -1 || index == i_brdr)
        {
          borderInfo border = cellData.borders[index];
          Category category = PeltaviaLineStyle.GetLineStyle(doc, border.type, border.width);
          if (category != null)
          {
            switch (index)
            {
              case 0:
                tcs.BorderLeftLineStyle = category.Id;
                break;
              case 1:
                tcs.BorderTopLineStyle = category.Id;
                break;
              case 2:
                tcs.BorderRightLineStyle = category.Id;
                break;
              case 3:
                tcs.BorderBottomLineStyle = category.Id;
                break;
            }
          }
        }
      }
    }

    public static int SetCellFormat(CellData cellData, TableCellStyle tcs)
    {
      // The three listed codes are mapped to 90 or -90 degrees; any other value is used as it is.
      // The result is multiplied by 10, so 45 becomes 450.
      int num1 = cellData.orientation;
      if (num1 == -4166)
        num1 = 90;
      else if (num1 == -4170)
        num1 = -90;
      else if (num1 == -4171)
        num1 = 90;
      tcs.TextOrientation = num1 * 10;
      if (cellData.fontInfo.typeName != null)
        tcs.FontName = cellData.fontInfo.typeName;
      tcs.IsFontBold = cellData.bold == 1;
      tcs.IsFontItalic = cellData.italic == 1;
      tcs.IsFontUnderline = cellData.underline == 1;
      if (cellData.fontInfo.charHeight > 0.0)
      {
        tcs.TextSize = cellData.fontInfo.charHeight;
        Debug.Print("tcs->TextSize: " + tcs.TextSize.ToString());
      }
      // In text turned 90 or -90 degrees, the horizontal code sets the vertical alignment instead.
      // With 90, left becomes Bottom and right becomes Top; -90 reverses that. The vertical code
      // below likewise sets the horizontal alignment.
      switch (cellData.horizontalAlignment)
      {
        case 0:
          if (90 == num1)
            tcs.FontVerticalAlignment = VerticalAlignmentStyle.Bottom;
          else if (-90 == num1)
            tcs.FontVerticalAlignment = VerticalAlignmentStyle.Top;
          else
            tcs.FontHorizontalAlignment = HorizontalAlignmentStyle.Left;
          break;
        case 1:
          if (90 == Math.Abs(num1))
            tcs.FontVerticalAlignment = VerticalAlignmentStyle.Middle;
          else
            tcs.FontHorizontalAlignment = HorizontalAlignmentStyle.Center;
          break;
        case 2:
          if (90 == num1)
            tcs.FontVerticalAlignment = VerticalAlignmentStyle.Top;
          else if (-90 == num1)
            tcs.FontVerticalAlignment = VerticalAlignmentStyle.Bottom;
          else
            tcs.FontHorizontalAlignment = HorizontalAlignmentStyle.Right;
          break;
        default:
          tcs.FontHorizontalAlignment = HorizontalAlignmentStyle.Center;
          break;
      }
      switch (cellData.verticalAlignment)
      {
        case 0:
          if (90 == Math.Abs(num1))
            tcs.FontHorizontalAlignment = HorizontalAlignmentStyle.Left;
          else
            tcs.FontVerticalAlignment = VerticalAlignmentStyle.Top;
          break;
        case 1:
          if (90 == Math.Abs(num1))
            tcs.FontHorizontalAlignment = HorizontalAlignmentStyle.Center;
          else
            tcs.FontVerticalAlignment = VerticalAlignmentStyle.Middle;
          break;
        case 2:
          if (90 == Math.Abs(num1))
            tcs.FontHorizontalAlignment = HorizontalAlignmentStyle.Right;
          else
            tcs.FontVerticalAlignment = VerticalAlignmentStyle.Bottom;
          break;
        default:
          tcs.FontVerticalAlignment = VerticalAlignmentStyle.Middle;
          break;
      }
      if (cellData.bgColor != null)
        tcs.BackgroundColor = cellData.bgColor;
      if (cellData.txtColor != null)
        tcs.TextColor = cellData.txtColor;
      return 0;
    }

    /// <summary>
    /// Returns 0 both when no data is filed under i_col and after a schedule is built, and -1 when
    /// there are no rows. The header rows are put in front of the stored rows, which changes the
    /// ScheduleData held in the table. The resulting id is added to s_scheduleIds even when
    /// RunScheduleCreation returns InvalidElementId after a cancel.
    /// </summary>
    public static int CreateSchedule(Document doc, int i_col, string name, ElementId template_id)
    {
      widths.Clear();
      s_scheduleData = s_schedulesDataTable[i_col] as ScheduleData;
      if (s_scheduleData == null)
        return 0;
      s_scheduleData.Rows.InsertRange(0, s_scheduleHeaderData.Rows);
      int count = s_scheduleData.Rows.Count;
      if (count <= 0)
        return -1;
      int colCount = FindColumnCount();
      s_scheduleData.RowCount = count;
      s_scheduleData.ColumnCount = colCount;
      scheduleId = RunScheduleCreation(doc, name, template_id);
      s_scheduleIds.Add(scheduleId);
      return 0;
    }

    /// <summary>
    /// Adds up cell widths along each row to get every cell's right edge. An edge within 0.001 of a
    /// known one is merged with it, keeping the larger value; otherwise it is added as a new column
    /// boundary. For example, rows with widths {1, 2} and {3} give edges 1, 3 and 3, so widths is
    /// [1, 3] and there are 2 columns. RunScheduleCreation later sets them to widths 1 and 2.
    /// widths is not cleared here, so callers clear it first, as CreateSchedule does.
    /// </summary>
    public static int FindColumnCount()
    {
      foreach (RowData row in s_scheduleData.Rows)
      {
        double num = 0.0;
        foreach (CellData cell in row.cells)
        {
          bool flag = false;
          num += cell.cellWidth;
          for (int index = 0; index < widths.Count; ++index)
          {
            if (Math.Abs(widths[index] - num) < 0.001)
            {
              if (widths[index] < num)
                widths[index] = num;
              flag = true;
              break;
            }
          }
          if (!flag)
            widths.Add(num);
        }
      }
      widths.Sort();
      return widths.Count;
    }

    /// <summary>
    /// Does not reset widths, origin or d_gap; CreateSchedule clears widths itself before each
    /// build.
    /// </summary>
    public static void Clear()
    {
      s_schedulesDataTable.Clear();
      s_scheduleIds.Clear();
      s_scheduleData?.Rows.Clear();
      s_scheduleHeaderData.Rows.Clear();
      scheduleId = ElementId.InvalidElementId;
    }
  }
}

namespace OfficeRVT
{
  public class SchedulePaste
  {
    /// <summary>
    /// Only the space character (32) ends a word, and each run of spaces moves the shared counter
    /// Module1.bhc on once. Every other character, punctuation included, becomes '*' while that
    /// counter is a multiple of 3. The counter carries over between calls, so which words are
    /// masked depends on all the text masked earlier.
    /// </summary>
    public static void ImproveString(ref string str)
    {
      char[] charArray = (char[]) null;
      charArray = str.ToCharArray();
      int index;
      bool flag = false;
      for (index = 0; index < charArray.Length; ++index)
      {
        if ((int) charArray[index] == 32)
        {
          if (!flag)
            ++Module1.bhc;
          flag = true;
        }
        else
        {
          flag = false;
          if (Module1.bhc % 3 == 0)
            charArray[index] = '*';
        }
      }
      str = new string(charArray);
    }
  }
}
