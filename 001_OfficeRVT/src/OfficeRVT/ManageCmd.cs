#region Namespaces
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.ApplicationServices;
using System.Windows;

using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Controls.Primitives;

#endregion

namespace OfficeRVT {
[Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
public partial class ManageCmd : Autodesk.Revit.UI.IExternalCommand {}

}
