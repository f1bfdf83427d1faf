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
public partial class ManageCmd : Autodesk.Revit.UI.IExternalCommand {
    public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements) {
        PeltaviaUtils.Init(commandData);
        UIDocument uidoc = commandData.Application.ActiveUIDocument;
        Reference pick;
        try {
            pick = uidoc.Selection.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Element, new LinkSelectionFilter(), "Pick a paste to manage");
        } catch (Autodesk.Revit.Exceptions.OperationCanceledException) {
            return Autodesk.Revit.UI.Result.Cancelled;
        }
        return AddIn1.ExternalManage(uidoc, pick.ElementId, true);
    }
}

}
