using Autodesk.Revit.DB;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OfficeRVT;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

/// <summary>
/// The options that a paste, the PDF dialog and the settings hold. Each paste keeps a copy of its
/// own; RvtExport.ps_settings holds the current ones.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct RTF_SETTINGS
{
  public const int SCALE_LEN = 128;
  public const int MAX_COLUMNS = 16;
  public fixed sbyte str_scale[SCALE_LEN];
  public fixed double ad_columns[MAX_COLUMNS];
  public int j_numColumns;
  public int b_splitToColumns;
  public int b_repeatHeader;
  public int j_headerRows;
  public int b_pageBreaks;
  public int b_auto;
  public int j_resolution;
  public int j_refType;
  public int b_link;
  public int b_updateAuto;
  public int b_saveWordDoc;
  public int j_path;
  public int j_netPath;
  public int j_border;
  public int b_diagonals;
  public int j_excelPaste;
  public int b_disableEditing;
  public int b_textColor;
  public int b_textColorSpeedUp;
  public int j_textStyles;
  public int b_saveOnExit;
}

public enum ListType
{
  None = 0,
  Bullet = 1,
  Number = 2
}

public static class Module1
{
  public const int LINK_BUF = 4096;
  public static int bhc = 0;

  /// <summary>
  /// Reads the link data of the paste that elem belongs to (the paste's group or one of its
  /// members). Returns false for an element that is no paste. Each address that isn't 0 receives
  /// a value: pc_source and pc_details char buffers of LINK_BUF, pl_time the source's time when it
  /// was pasted, pl_groupId the paste's group and pl_viewId its view.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  public static unsafe bool b_rvtLink_extract(Element elem, long pc_source, long pc_details, long pl_time, long pl_groupId, long pl_viewId)
  {
    Group group = elem as Group ?? elem.Document.GetElement(elem.GroupId) as Group;
    LinkData data = LinkData.Read(group);
    if (data == null)
      return false;
    if (pc_source != 0)
      PeltaviaUtils.StringToChar((sbyte*) pc_source, Clip(data.str_source));
    if (pc_details != 0)
      PeltaviaUtils.StringToChar((sbyte*) pc_details, Clip(data.str_details));
    if (pl_time != 0)
      *(long*) pl_time = data.l_time;
    if (pl_groupId != 0)
      *(long*) pl_groupId = group.Id.Value;
    if (pl_viewId != 0)
      *(long*) pl_viewId = group.OwnerViewId.Value;
    return true;
  }

  private static string Clip(string str) => str.Length < LINK_BUF / 4 ? str : str.Substring(0, LINK_BUF / 4 - 1);

  /// <summary>Opens a file or folder with the system's program; 0 on success.</summary>
  public static unsafe int j_OSOpenFile(sbyte* pc_path)
  {
    string path = new string(pc_path);
    // Paths are built with Windows' backslash; elsewhere the separator is another.
    if (!File.Exists(path) && !Directory.Exists(path))
      path = path.Replace('\\', Path.DirectorySeparatorChar);
    if (!File.Exists(path) && !Directory.Exists(path))
    {
      Debug.Print("j_OSOpenFile: not found " + path);
      return -1;
    }
    try
    {
      // Windows opens a file with its program; elsewhere xdg-open does.
      if (Path.DirectorySeparatorChar == '\\')
        Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
      else
        Process.Start(new ProcessStartInfo("xdg-open", "\"" + path + "\"") { UseShellExecute = false });
      return 0;
    }
    catch (Exception e)
    {
      Debug.Print("j_OSOpenFile: " + e.Message);
      return -2;
    }
  }

  public static unsafe int strcmpi(sbyte* pc_a, sbyte* pc_b)
  {
    for (;; pc_a++, pc_b++)
    {
      int a = char.ToLowerInvariant((char) (byte) *pc_a), b = char.ToLowerInvariant((char) (byte) *pc_b);
      if (a != b || a == 0)
        return a - b;
    }
  }

  public static unsafe sbyte* strcpy(sbyte* pc_dst, sbyte* pc_src)
  {
    sbyte* p = pc_dst;
    while ((*p++ = *pc_src++) != 0)
      ;
    return pc_dst;
  }
}

/// <summary>
/// Reads and writes the settings file, Settings.json in the user's application-data folder: the
/// favourite scales of each unit system and the options of RTF_SETTINGS.
/// </summary>
public static unsafe class RvtExport
{
  public static string str_settingsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "OfficeRVT", "Settings.json");
  public static RTF_SETTINGS* ps_settings = null;

  /// <summary>Reads the settings the first time a command needs them; factory defaults without a file.</summary>
  public static void ptcSettingsReadAll()
  {
    if (ps_settings != null)
      return;
    ps_settings = (RTF_SETTINGS*) Marshal.AllocHGlobal(sizeof(RTF_SETTINGS));
    JObject jo = File.Exists(str_settingsFile) ? JObject.Parse(File.ReadAllText(str_settingsFile)) : new JObject();
    *ps_settings = OptionsFromJson(jo["Options"] as JObject);
    ScalesFromJson(PeltaviaUtils.scalesMetric, jo["ScalesMetric"] as JArray, true);
    ScalesFromJson(PeltaviaUtils.scalesImperial, jo["ScalesImperial"] as JArray, false);
  }

  public static void ptcSettingsWriteAll()
  {
    JObject jo = new JObject();
    jo["Options"] = OptionsToJson(ps_settings);
    jo["ScalesMetric"] = JArray.FromObject(PeltaviaUtils.scalesMetric);
    jo["ScalesImperial"] = JArray.FromObject(PeltaviaUtils.scalesImperial);
    Directory.CreateDirectory(Path.GetDirectoryName(str_settingsFile));
    File.WriteAllText(str_settingsFile, jo.ToString());
  }

  public static void ptcSettingsWriteSaveOnExit([MarshalAs(UnmanagedType.U1)] bool b_save)
  {
    ps_settings->b_saveOnExit = b_save ? 1 : 0;
    ptcSettingsWriteAll();
  }

  private static void ScalesFromJson(BindingList<ScaleItem> scales, JArray ja, bool b_metric)
  {
    scales.Clear();
    if (ja == null)
    {
      ScaleItem points = new ScaleItem(0, b_metric);
      points.str_name = "2 Points";
      points.str_scale = "2 Points";
      points.b_useMap = false;
      scales.Add(new ScaleItem(0, b_metric));
      scales.Add(points);
      return;
    }
    JsonSerializerSettings js = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };
    foreach (JToken tok in ja)
    {
      ScaleItem item = new ScaleItem(0, b_metric);
      JsonConvert.PopulateObject(tok.ToString(), item, js);
      scales.Add(item);
    }
  }

  /// <summary>The options as JSON: each int field by its name, the scale name and the columns.</summary>
  public static JObject OptionsToJson(RTF_SETTINGS* ps)
  {
    JObject jo = new JObject();
    object boxed = *ps;
    foreach (FieldInfo fi in typeof(RTF_SETTINGS).GetFields(BindingFlags.Public | BindingFlags.Instance))
      if (fi.FieldType == typeof(int))
        jo[fi.Name] = (int) fi.GetValue(boxed);
    jo["str_scale"] = new string(ps->str_scale);
    JArray cols = new JArray();
    for (int i = 0; i < ps->j_numColumns; i++)
      cols.Add(ps->ad_columns[i]);
    jo["ad_columns"] = cols;
    return jo;
  }

  public static RTF_SETTINGS OptionsFromJson(JObject jo)
  {
    jo = jo ?? new JObject();
    object boxed = new RTF_SETTINGS { j_headerRows = 1, j_resolution = 150, b_link = 1, b_updateAuto = 1, b_saveOnExit = 1 };
    foreach (FieldInfo fi in typeof(RTF_SETTINGS).GetFields(BindingFlags.Public | BindingFlags.Instance))
      if (fi.FieldType == typeof(int) && jo[fi.Name] != null)
        fi.SetValue(boxed, (int) jo[fi.Name]);
    RTF_SETTINGS set = (RTF_SETTINGS) boxed;
    PeltaviaUtils.StringToChar(set.str_scale, (string) jo["str_scale"] ?? "Unnamed Scale");
    JArray cols = jo["ad_columns"] as JArray ?? new JArray();
    set.j_numColumns = Math.Min(cols.Count, RTF_SETTINGS.MAX_COLUMNS);
    for (int i = 0; i < set.j_numColumns; i++)
      set.ad_columns[i] = (double) cols[i];
    return set;
  }
}

public class PeltaviaLineStyle
{
  /// <summary>Finds or makes the line style (a subcategory of Lines) for a border's type and width in points.</summary>
  public static Category GetLineStyle(Document doc, int type, double width)
  {
    if (type == 0 || width <= 0)
      return null;
    Category lines = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Lines);
    string name = "OfficeRVT " + type + " " + width.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + "pt";
    if (lines.SubCategories.Contains(name))
      return lines.SubCategories.get_Item(name);
    Category style = doc.Settings.Categories.NewSubcategory(lines, name);
    style.SetLineWeight(Math.Max(1, Math.Min(16, (int) Math.Round(width * 2))), GraphicsStyleType.Projection);
    return style;
  }
}
