// Stand-in for the Revit API: the document, its elements, parameters, transactions and collectors.
// Revit itself is a host that this machine lacks; this keeps the elements of one in-memory
// document by id and undoes, on a roll-back, what was done inside a transaction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum DisplayUnit { METRIC, IMPERIAL }
    public enum ElementTypeGroup { TextNoteType }
    public enum BuiltInParameter { TEXT_SIZE, ALL_MODEL_INSTANCE_COMMENTS }
    public enum TransactionStatus { Uninitialized, Started, Committed, RolledBack }

    public class ElementId : IEquatable<ElementId>
    {
        public static readonly ElementId InvalidElementId = new ElementId(-1L);
        public ElementId(long id) { Value = id; }
        public long Value { get; }
        public bool Equals(ElementId other) => !(other is null) && other.Value == Value;
        public override bool Equals(object obj) => Equals(obj as ElementId);
        public override int GetHashCode() => Value.GetHashCode();
        public static bool operator ==(ElementId a, ElementId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ElementId a, ElementId b) => !(a == b);
        public override string ToString() => Value.ToString();
    }

    public class XYZ
    {
        public static readonly XYZ Zero = new XYZ(0, 0, 0);
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public double DistanceTo(XYZ o) => Math.Sqrt((X - o.X) * (X - o.X) + (Y - o.Y) * (Y - o.Y) + (Z - o.Z) * (Z - o.Z));
        public static XYZ operator +(XYZ a, XYZ b) => new XYZ(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        /// <summary>
        /// Prints only X and Y, to at most four places, whereas Revit's XYZ prints all three
        /// coordinates.
        /// </summary>
        public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.####}, {1:0.####})", X, Y);
    }

    public class Parameter
    {
        private readonly Element m_elem;
        internal object Value;
        internal Parameter(Element elem) { m_elem = elem; }
        public bool Set(string value) { Put(value); return true; }
        public bool Set(double value) { Put(value); return true; }
        public string AsString() => Value as string;
        public double AsDouble() => Value is double d ? d : 0.0;
        private void Put(object value)
        {
            object old = Value;
            m_elem.Document.Log(() => Value = old);
            Value = value;
        }
    }

    public class Element
    {
        private Dictionary<BuiltInParameter, Parameter> m_params = new Dictionary<BuiltInParameter, Parameter>();
        private string m_name = "";
        public ElementId Id { get; internal set; } = ElementId.InvalidElementId;
        public Document Document { get; internal set; }
        public ElementId OwnerViewId { get; internal set; } = ElementId.InvalidElementId;
        public ElementId GroupId { get; internal set; } = ElementId.InvalidElementId;
        internal ElementId TypeId = ElementId.InvalidElementId;

        public string Name
        {
            get => m_name;
            set { string old = m_name; Document?.Log(() => m_name = old); m_name = value; }
        }

        public ElementId GetTypeId() => TypeId;

        /// <summary>
        /// Makes any parameter on demand, so every element seems to have every built-in parameter,
        /// whereas Revit returns null for a parameter the element lacks.
        /// </summary>
        public Parameter get_Parameter(BuiltInParameter p)
        {
            if (!m_params.TryGetValue(p, out Parameter prm))
                m_params[p] = prm = new Parameter(this);
            return prm;
        }

        public BoundingBoxXYZ get_BoundingBox(View view)
        {
            double[] b = Box();
            return b == null ? null : new BoundingBoxXYZ { Min = new XYZ(b[0], b[1], 0), Max = new XYZ(b[2], b[3], 0) };
        }

        /// <summary>The element's extent in the view: min x, min y, max x, max y.</summary>
        internal virtual double[] Box() => null;

        /// <summary>What the host prints for the element.</summary>
        public virtual string Describe() => Name;

        internal virtual void Move(XYZ v) { }

        internal Element CopyTo(XYZ v)
        {
            Element copy = (Element)MemberwiseClone();
            copy.Id = ElementId.InvalidElementId;
            copy.GroupId = ElementId.InvalidElementId;
            copy.m_params = new Dictionary<BuiltInParameter, Parameter>();
            foreach (var kv in m_params)
                copy.get_Parameter(kv.Key).Value = kv.Value.Value;
            Document.Add(copy);
            copy.Move(v);
            return copy;
        }
    }

    public class ElementType : Element
    {
        /// <summary>
        /// No check that the name is free, whereas Revit's Duplicate throws when another type
        /// already uses the name.
        /// </summary>
        public ElementType Duplicate(string name)
        {
            ElementType copy = (ElementType)CopyTo(XYZ.Zero);
            copy.Name = name;
            return copy;
        }
    }

    public class BoundingBoxXYZ
    {
        public XYZ Min { get; set; }
        public XYZ Max { get; set; }
    }

    public class ElementSet : IEnumerable
    {
        private readonly List<Element> m_list = new List<Element>();
        public bool Insert(Element e) { m_list.Add(e); return true; }
        public int Size => m_list.Count;
        public IEnumerator GetEnumerator() => m_list.GetEnumerator();
    }

    public class Reference
    {
        public Reference(Element e) { ElementId = e.Id; }
        public ElementId ElementId { get; }
    }

    public class Group : Element
    {
        internal List<ElementId> Members = new List<ElementId>();
        public ICollection<ElementId> GetMemberIds() => new List<ElementId>(Members);

        internal override double[] Box()
        {
            var boxes = Members.Select(id => Document.GetElement(id).Box()).Where(b => b != null).ToList();
            return boxes.Count == 0 ? null : new[] { boxes.Min(b => b[0]), boxes.Min(b => b[1]), boxes.Max(b => b[2]), boxes.Max(b => b[3]) };
        }
        public override string Describe() => "members " + string.Join(",", Members) + ", data " + get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS).AsString();
    }

    public class Document
    {
        private readonly Dictionary<long, Element> m_elems = new Dictionary<long, Element>();
        private long m_nextId = 100;
        internal List<Action> Undo;

        public Document(DisplayUnit units)
        {
            DisplayUnitSystem = units;
            Undo = new List<Action>();
            ActiveView = Add(new ViewSheet { Name = "A101 - Sheet" });
            TextNoteType tnt = Add(new TextNoteType { Name = "3/32\" Arial" });
            tnt.get_Parameter(BuiltInParameter.TEXT_SIZE).Set(0.09375 / 12);
            Undo = null;
            Create = new Creation.Document(this);
            Settings = new Settings(this);
        }

        public DisplayUnit DisplayUnitSystem { get; }
        public View ActiveView { get; set; }
        public Creation.Document Create { get; }
        public Settings Settings { get; }
        public bool IsModifiable => Undo != null;
        public IEnumerable<Element> Elements => m_elems.Values.ToList();

        public Element GetElement(ElementId id) => id != null && m_elems.TryGetValue(id.Value, out Element e) ? e : null;

        /// <summary>
        /// Ignores the group asked for and gives the first text note type found, whereas Revit
        /// returns the document's default type for that group.
        /// </summary>
        public ElementId GetDefaultElementTypeId(ElementTypeGroup g) => new FilteredElementCollector(this).OfClass(typeof(TextNoteType)).First().Id;

        public ICollection<ElementId> Delete(ElementId id) => Delete(new List<ElementId> { id });

        public ICollection<ElementId> Delete(ICollection<ElementId> ids)
        {
            var deleted = new List<ElementId>();
            foreach (ElementId id in ids)
            {
                Element e = GetElement(id);
                if (e == null)
                    continue;
                if (e is Group g)
                    deleted.AddRange(Delete(g.GetMemberIds()));
                if (GetElement(e.GroupId) is Group owner)
                {
                    owner.Members.Remove(id);
                    Log(() => owner.Members.Add(id));
                }
                m_elems.Remove(id.Value);
                Log(() => m_elems[id.Value] = e);
                deleted.Add(id);
            }
            return deleted;
        }

        internal T Add<T>(T e) where T : Element
        {
            e.Document = this;
            e.Id = new ElementId(m_nextId++);
            m_elems[e.Id.Value] = e;
            Log(() => m_elems.Remove(e.Id.Value));
            return e;
        }

        internal void Log(Action undo)
        {
            if (Undo == null)
                throw new InvalidOperationException("Attempt to modify the model outside of transaction.");
            Undo.Add(undo);
        }
    }

    public class Transaction : IDisposable
    {
        private readonly Document m_doc;
        private TransactionStatus m_status = TransactionStatus.Uninitialized;
        public Transaction(Document doc, string name) { m_doc = doc; }

        public TransactionStatus Start()
        {
            if (m_doc.Undo != null)
                throw new InvalidOperationException("A transaction is already open.");
            m_doc.Undo = new List<Action>();
            return m_status = TransactionStatus.Started;
        }

        /// <summary>
        /// Commits whether or not Start was called and with no failure handling, whereas Revit's
        /// Commit throws on a transaction that was not started.
        /// </summary>
        public TransactionStatus Commit()
        {
            m_doc.Undo = null;
            return m_status = TransactionStatus.Committed;
        }

        public TransactionStatus RollBack()
        {
            List<Action> undo = m_doc.Undo;
            m_doc.Undo = null;
            for (int i = undo.Count - 1; i >= 0; i--)
                undo[i]();
            return m_status = TransactionStatus.RolledBack;
        }

        public TransactionStatus GetStatus() => m_status;

        public void Dispose()
        {
            if (m_status == TransactionStatus.Started)
                RollBack();
        }
    }

    public class FilteredElementCollector : IEnumerable<Element>
    {
        private IEnumerable<Element> m_elems;
        /// <summary>
        /// Iterating with no filter applied is allowed here, whereas Revit throws until at least
        /// one filter has been applied.
        /// </summary>
        public FilteredElementCollector(Document doc) { m_elems = doc.Elements; }
        public FilteredElementCollector OfClass(Type t) { m_elems = m_elems.Where(t.IsInstanceOfType).ToList(); return this; }
        public IList<Element> ToElements() => m_elems.ToList();
        public IEnumerator<Element> GetEnumerator() => m_elems.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public static class ElementTransformUtils
    {
        public static ICollection<ElementId> CopyElement(Document doc, ElementId id, XYZ translation)
        {
            return new List<ElementId> { doc.GetElement(id).CopyTo(translation).Id };
        }
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    public class Document
    {
        private readonly DB.Document m_doc;
        internal Document(DB.Document doc) { m_doc = doc; }

        public Group NewGroup(ICollection<ElementId> ids)
        {
            Group g = m_doc.Add(new Group { Name = "Group" });
            foreach (ElementId id in ids)
            {
                Element e = m_doc.GetElement(id);
                g.Members.Add(id);
                e.GroupId = g.Id;
                m_doc.Log(() => e.GroupId = ElementId.InvalidElementId);
            }
            g.OwnerViewId = m_doc.GetElement(ids.First()).OwnerViewId;
            return g;
        }
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    /// <summary>The namespace that the add-in's command files open; the add-in uses none of its members.</summary>
    public class Application
    {
    }
}
