// Stand-in for the Revit API: image types made from picture files and PDF pages, and image
// instances placed in a view. A PDF's page count and page sizes are read from the file with PdfPig.
using System;
using System.Drawing;
using System.IO;
using UglyToad.PdfPig;

namespace Autodesk.Revit.DB
{
    public enum ImageTypeSource { Import, Link }
    public enum BoxPlacement { TopLeft, Center }

    public class ImageTypeOptions
    {
        /// <summary>
        /// useRelativePath is dropped, so each path is kept as given, whereas in Revit it chooses
        /// whether the image type stores a relative path.
        /// </summary>
        public ImageTypeOptions(string path, bool useRelativePath, ImageTypeSource sourceType)
        {
            Path = path;
            SourceType = sourceType;
        }
        public string Path { get; set; }
        public ImageTypeSource SourceType { get; set; }
        public int PageNumber { get; set; } = 1;
        public double Resolution { get; set; } = 72;
    }

    public class ImageType : ElementType
    {
        public string Path { get; private set; }
        public ImageTypeSource Source { get; private set; }
        public int PageNumber { get; private set; }
        public double Resolution { get; private set; }
        public int WidthInPixels { get; private set; }
        public int HeightInPixels { get; private set; }
        public double Width { get; private set; }
        public double Height { get; private set; }

        public static ImageType Create(Document doc, ImageTypeOptions options)
        {
            if (!File.Exists(options.Path))
                throw new FileNotFoundException("The image file does not exist.", options.Path);
            double d_wInches, d_hInches, d_dpi = options.Resolution;
            if (string.Equals(System.IO.Path.GetExtension(options.Path), ".pdf", StringComparison.OrdinalIgnoreCase))
            {
                using (PdfDocument pdf = PdfDocument.Open(options.Path))
                {
                    if (options.PageNumber < 1 || options.PageNumber > pdf.NumberOfPages)
                        throw new ArgumentOutOfRangeException("PageNumber", "The PDF has " + pdf.NumberOfPages + " pages.");
                    var page = pdf.GetPage(options.PageNumber);
                    d_wInches = page.Width / 72.0;
                    d_hInches = page.Height / 72.0;
                }
            }
            else
            {
                using (Image img = Image.FromFile(options.Path))
                {
                    d_dpi = img.HorizontalResolution > 0 ? img.HorizontalResolution : 96;
                    d_wInches = img.Width / d_dpi;
                    d_hInches = img.Height / d_dpi;
                }
            }
            ImageType t = doc.Add(new ImageType
            {
                Name = System.IO.Path.GetFileName(options.Path) + (options.PageNumber > 1 ? " - " + options.PageNumber : ""),
                Path = options.Path, Source = options.SourceType, PageNumber = options.PageNumber, Resolution = d_dpi,
                WidthInPixels = (int)Math.Round(d_wInches * d_dpi), HeightInPixels = (int)Math.Round(d_hInches * d_dpi),
                Width = d_wInches / 12, Height = d_hInches / 12
            });
            return t;
        }

        public override string Describe() => Path + " page " + PageNumber + ", " + Source + ", " + WidthInPixels + " x " + HeightInPixels + " px at " + Resolution + " dpi";
    }

    public class ImagePlacementOptions
    {
        public ImagePlacementOptions(XYZ location, BoxPlacement placementPoint)
        {
            Location = location;
            PlacementPoint = placementPoint;
        }
        public XYZ Location { get; set; }
        public BoxPlacement PlacementPoint { get; set; }
    }

    public class ImageInstance : Element
    {
        private XYZ m_topLeft;
        private double m_width, m_height;

        public static ImageInstance Create(Document doc, View view, ElementId typeId, ImagePlacementOptions options)
        {
            ImageType t = (ImageType)doc.GetElement(typeId);
            ImageInstance inst = doc.Add(new ImageInstance { OwnerViewId = view.Id, TypeId = typeId });
            inst.m_width = t.Width;
            inst.m_height = t.Height;
            XYZ p = options.Location;
            inst.m_topLeft = options.PlacementPoint == BoxPlacement.TopLeft ? p : new XYZ(p.X - t.Width / 2, p.Y + t.Height / 2, p.Z);
            return inst;
        }

        /// <summary>The width in feet; the height follows, keeping the proportions.</summary>
        public double Width
        {
            get => m_width;
            // Keeps the proportions every time, whereas Revit's ImageInstance does so only while
            // LockProportions is set.
            set
            {
                double w = m_width, h = m_height;
                Document.Log(() => { m_width = w; m_height = h; });
                m_height = m_height * value / m_width;
                m_width = value;
            }
        }

        public double Height => m_height;

        internal override double[] Box() => new[] { m_topLeft.X, m_topLeft.Y - m_height, m_topLeft.X + m_width, m_topLeft.Y };

        public XYZ GetLocation(BoxPlacement p) => p == BoxPlacement.TopLeft ? m_topLeft : new XYZ(m_topLeft.X + m_width / 2, m_topLeft.Y - m_height / 2, 0);

        internal override void Move(XYZ v)
        {
            XYZ old = m_topLeft;
            Document.Log(() => m_topLeft = old);
            m_topLeft = m_topLeft + v;
        }

        public override string Describe() => "type " + TypeId + " at " + m_topLeft + ", " + m_width.ToString("0.####") + " x " + m_height.ToString("0.####") + " ft";
    }
}
