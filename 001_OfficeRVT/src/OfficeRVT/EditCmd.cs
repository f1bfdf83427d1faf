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
    public partial class EditCmd : IExternalCommand {}
}
