#region Namespaces
using System.Windows;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.ApplicationServices;

using Autodesk.Revit.UI.Events;
#endregion

namespace OfficeRVT
    {
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public partial class EditCmd : IExternalCommand
        {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
            PeltaviaUtils.Init(commandData);
            UIDocument uidoc = commandData.Application.ActiveUIDocument;
            Reference pick;
            try
                {
                pick = uidoc.Selection.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Element, new LinkSelectionFilter(), "Pick a paste to edit its source");
                }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                return Result.Cancelled;
                }
            return LinksCmd.OpenSource(LinksCmd.MakeLink(uidoc.Document.GetElement(pick.ElementId)), false) ? Result.Succeeded : Result.Failed;
            }
        }
}
