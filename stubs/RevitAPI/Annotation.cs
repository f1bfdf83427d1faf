// Stand-in for the Revit API: views, sheets, text notes and their types, line styles, colours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum HorizontalTextAlignment { Left, Center, Right }
    public enum BuiltInCategory { OST_Lines = -2000051 }
    public enum GraphicsStyleType { Projection }

    public class View : Element
    {
        public int Scale { get; set; } = 1;
    }

    public class ViewSheet : View
    {
    }

    public class TextNoteType : ElementType
    {
        public override string Describe() => Name + ", size " + get_Parameter(BuiltInParameter.TEXT_SIZE).AsDouble().ToString("0.#####") + " ft";
    }

    public class TextNoteOptions
    {
        public TextNoteOptions(ElementId typeId) { TypeId = typeId; }
        public ElementId TypeId { get; set; }
        public HorizontalTextAlignment HorizontalAlignment { get; set; }
    }

    public class TextElement : Element
    {
        private string m_text;
        private double m_width;
        private XYZ m_coord;

        /// <summary>
        /// Returns a fixed width whatever document and type are given, whereas Revit works the
        /// limit out for the text type.
        /// </summary>
        public static double GetMinimumAllowedWidth(Document doc, ElementId typeId) => 0.0052;
        public static double GetMaximumAllowedWidth(Document doc, ElementId typeId) => 30.0;

        public string Text
        {
            get => m_text;
            set { string old = m_text; Document.Log(() => m_text = old); m_text = value; }
        }

        public double Width
        {
            get => m_width;
            set { double old = m_width; Document.Log(() => m_width = old); m_width = value; }
        }

        public XYZ Coord
        {
            get => m_coord;
            set { XYZ old = m_coord; Document.Log(() => m_coord = old); m_coord = value; }
        }

        internal override void Move(XYZ v) { Coord = Coord + v; }
    }

    public class TextNote : TextElement
    {
        public TextNoteType TextNoteType => (TextNoteType)Document.GetElement(TypeId);

        public static TextNote Create(Document doc, ElementId viewId, XYZ position, string text, TextNoteOptions options)
        {
            // Gives the note a width of 0.25 ft, so it wraps, whereas Revit's overload without a
            // width makes a note that does not wrap.
            return Create(doc, viewId, position, 0.25, text, options);
        }

        public static TextNote Create(Document doc, ElementId viewId, XYZ position, double width, string text, TextNoteOptions options)
        {
            if (!(doc.GetElement(options.TypeId) is TextNoteType))
                throw new ArgumentException("typeId is not a text note type.");
            TextNote note = doc.Add(new TextNote { OwnerViewId = viewId, TypeId = options.TypeId });
            note.Text = text;
            note.Coord = position;
            // A width under the minimum is raised to it and the maximum is never checked, whereas
            // Revit rejects a width outside the allowed range.
            note.Width = Math.Max(width, GetMinimumAllowedWidth(doc, options.TypeId));
            return note;
        }

        internal override double[] Box()
        {
            double h = (Text.Split('\r').Length) * TextNoteType.get_Parameter(BuiltInParameter.TEXT_SIZE).AsDouble() * 1.5;
            return new[] { Coord.X, Coord.Y - h, Coord.X + Width, Coord.Y };
        }

        public override string Describe() => "\"" + Text.Replace("\r", "\\r").Replace("\n", "\\n") + "\" at " + Coord + ", width " + Width.ToString("0.####") + " ft, type " + TypeId;
    }

    public class Color
    {
        public Color(byte red, byte green, byte blue) { Red = red; Green = green; Blue = blue; }
        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }
    }

    public class Category
    {
        private int m_weight = 1;
        internal Category(string name, ElementId id) { Name = name; Id = id; }
        public string Name { get; }
        public ElementId Id { get; }
        public CategoryNameMap SubCategories { get; } = new CategoryNameMap();
        public void SetLineWeight(int weight, GraphicsStyleType t) { m_weight = weight; }
    }

    public class CategoryNameMap : IEnumerable<Category>
    {
        internal readonly List<Category> List = new List<Category>();
        public bool Contains(string name) => List.Any(c => c.Name == name);
        public Category get_Item(string name) => List.FirstOrDefault(c => c.Name == name);
        public IEnumerator<Category> GetEnumerator() => List.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Settings
    {
        internal Settings(Document doc) { Categories = new Categories(doc); }
        public Categories Categories { get; }
    }

    public class Categories
    {
        private readonly Document m_doc;
        private readonly Category m_lines = new Category("Lines", new ElementId((long)BuiltInCategory.OST_Lines));
        private long m_nextId = -3000000;
        internal Categories(Document doc) { m_doc = doc; }

        /// <summary>
        /// Gives the Lines category whatever category is asked for, whereas Revit returns the one
        /// named.
        /// </summary>
        public Category get_Item(BuiltInCategory c) => m_lines;

        public Category NewSubcategory(Category parent, string name)
        {
            if (parent.SubCategories.Contains(name))
                throw new ArgumentException("The name is already in use.");
            Category sub = new Category(name, new ElementId(m_nextId--));
            parent.SubCategories.List.Add(sub);
            m_doc.Log(() => parent.SubCategories.List.Remove(sub));
            return sub;
        }
    }
}
