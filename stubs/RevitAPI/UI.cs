// Stand-in for the Revit API: the UI side (commands, documents, picks, task dialogs) and the
// attributes. Picks and task dialogs are answered on the console, where the host runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Attributes
{
    /// <summary>
    /// Imitates the Revit UI and attribute types, writing to and reading from the console where
    /// Revit would show windows.
    /// </summary>
    public enum TransactionMode { Manual, ReadOnly }
    public enum RegenerationOption { Manual }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { Mode = mode; }
        public TransactionMode Mode { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RegenerationAttribute : Attribute
    {
        public RegenerationAttribute(RegenerationOption option) { Option = option; }
        public RegenerationOption Option { get; }
    }
}

namespace Autodesk.Revit.Exceptions
{
    /// <summary>Thrown by a pick that the user cancels with Esc.</summary>
    public class OperationCanceledException : System.OperationCanceledException
    {
        public OperationCanceledException(string message) : base(message) { }
    }
}

namespace Autodesk.Revit.UI.Events
{
    /// <summary>The namespace that the add-in's command files open; it carries the idling event's arguments.</summary>
    public class IdlingEventArgs : EventArgs
    {
    }
}

namespace Autodesk.Revit.UI
{
    public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }
    public enum TaskDialogResult { None = 0, Ok = 1 }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication app) { Application = app; }
        public UIApplication Application { get; }
    }

    public class UIApplication
    {
        public UIApplication(UIDocument uidoc) { ActiveUIDocument = uidoc; }
        public UIDocument ActiveUIDocument { get; }
        /// <summary>
        /// Always zero in this stub, while Revit returns the handle of its main window.
        /// </summary>
        public IntPtr MainWindowHandle => IntPtr.Zero;
    }

    public class UIDocument
    {
        public UIDocument(Document doc) { Document = doc; Selection = new Selection.Selection(doc); }
        public Document Document { get; }
        public View ActiveGraphicalView => Document.ActiveView;
        public Selection.Selection Selection { get; }

        public void ShowElements(ICollection<ElementId> ids)
        {
            // This stub only prints the ids, where Revit zooms the view to show the elements.
            Console.WriteLine("Showing elements " + string.Join(", ", ids));
        }
    }

    public class TaskDialog
    {
        public static TaskDialogResult Show(string title, string mainInstruction)
        {
            Console.WriteLine("[" + title + "] " + mainInstruction);
            // Returns Ok at once in this stub, while Revit shows a modal dialog and returns the
            // button that closed it.
            return TaskDialogResult.Ok;
        }
    }
}

namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType { Element }

    public interface ISelectionFilter
    {
        bool AllowElement(Element elem);
        bool AllowReference(Reference reference, XYZ position);
    }

    /// <summary>Picks in the view, answered on the console; an empty answer cancels as Esc does.</summary>
    public class Selection
    {
        private readonly Document m_doc;
        internal Selection(Document doc) { m_doc = doc; }

        private static string Ask(string prompt)
        {
            Console.Write(prompt + ": ");
            string str = Console.ReadLine();
            if (string.IsNullOrWhiteSpace(str))
                throw new Autodesk.Revit.Exceptions.OperationCanceledException("The user aborted the pick operation.");
            return str.Trim();
        }

        public XYZ PickPoint(string statusPrompt)
        {
            while (true)
            {
                string[] xy = Ask(statusPrompt + " (x y in feet)").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (xy.Length == 2 && double.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double x)
                    && double.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double y))
                    return new XYZ(x, y, 0);
            }
        }

        public Reference PickObject(ObjectType objectType, ISelectionFilter filter, string statusPrompt)
        {
            while (true)
            {
                long.TryParse(Ask(statusPrompt + " (element id)"), out long id);
                Element e = m_doc.GetElement(new ElementId(id));
                if (e != null && (filter == null || filter.AllowElement(e)))
                    return new Reference(e);
                Console.WriteLine("Element " + id + " can't be picked.");
            }
        }
    }
}
