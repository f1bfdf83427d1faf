/*
 * Declares the links command and a selection filter. The filter lets a pick accept only elements
 * for which Module1.b_rvtLink_extract returns true.
 */
#region Namespaces
using System.Windows;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI.Selection;

using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;


#endregion

namespace OfficeRVT
    {
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public partial class LinksCmd : IExternalCommand
        {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
            PeltaviaUtils.Init(commandData);
            UIDocument uidoc = commandData.Application.ActiveUIDocument;
            List<LinkItem> list = new List<LinkItem>();
            foreach (Element elem in new FilteredElementCollector(uidoc.Document).OfClass(typeof(Group)))
                {
                LinkItem aLink = MakeLink(elem);
                if (aLink != null)
                    list.Add(aLink);
                }
            using (LinksDlg dlg = new LinksDlg())
                {
                dlg.SetValues(uidoc, list);
                dlg.ShowDialog();
                }
            return Result.Succeeded;
            }

        /// <summary>The LinkItem of the paste that elem belongs to, or null when it is no paste.</summary>
        public static unsafe LinkItem MakeLink(Element elem)
            {
            sbyte* pc_source = stackalloc sbyte[Module1.LINK_BUF];
            sbyte* pc_details = stackalloc sbyte[Module1.LINK_BUF];
            long l_groupId = 0, l_viewId = 0;
            pc_source[0] = 0;
            pc_details[0] = 0;
            if (!Module1.b_rvtLink_extract(elem, (long)pc_source, (long)pc_details, 0, (long)&l_groupId, (long)&l_viewId))
                return null;
            Document doc = elem.Document;
            Group group = (Group)doc.GetElement(new ElementId(l_groupId));
            LinkItem aLink = new LinkItem();
            aLink.source = new string(pc_source);
            aLink.details = new string(pc_details);
            aLink.resolvedPath = LinkData.Read(group).str_resolvedPath;
            aLink.status = "";
            aLink.view = doc.GetElement(new ElementId(l_viewId)) as Autodesk.Revit.DB.View;
            BoundingBoxXYZ box = group.get_BoundingBox(aLink.view);
            aLink.min = box.Min;
            aLink.max = box.Max;
            aLink.ids = AddIn1.GroupIds(group);
            return aLink;
            }

        /// <summary>Opens a paste's source, or its folder, with the system's program.</summary>
        public static unsafe bool OpenSource(LinkItem aLink, bool b_folder)
            {
            if (string.IsNullOrEmpty(aLink.resolvedPath))
                {
                TaskDialog.Show("OfficeRVT", "This paste came from the clipboard and has no source.");
                return false;
                }
            string str_path = b_folder ? Path.GetDirectoryName(aLink.resolvedPath) : aLink.resolvedPath;
            IntPtr ptr = Marshal.StringToHGlobalAnsi(str_path);
            int j_err = Module1.j_OSOpenFile((sbyte*)ptr.ToPointer());
            Marshal.FreeHGlobal(ptr);
            if (j_err != 0)
                TaskDialog.Show("OfficeRVT", "Can't open " + str_path + ".");
            return j_err == 0;
            }
        }

    public class LinkSelectionFilter : ISelectionFilter
        {
        public unsafe virtual bool AllowElement(Element element)
            {
            if (Module1.b_rvtLink_extract(element, 0, 0, 0, 0, 0))
                return true;
            return false;
            }

        public virtual bool AllowReference(Reference @ref, XYZ point)
            {
            // Returning false refuses every reference, so picks through this filter select whole
            // elements only.
            bool b_ok = false;
            return b_ok;
            }
        }
    }
