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

using System.Windows.Forms;


#endregion

namespace OfficeRVT
    {
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public partial class LinksCmd : IExternalCommand {}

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
