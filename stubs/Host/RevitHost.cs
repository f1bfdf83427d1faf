// Stand-in for Revit itself: a short host that plays Revit's part for an add-in. It reads the
// add-in manifest, makes an in-memory document whose active view is a sheet, and runs the
// commands typed on the console by name, one after another on that document, as Revit's External
// Tools would. After each command it prints the command's Result and message and the document's
// elements. The line "clip <picture file>" stands in for the program a picture is copied from: it
// puts that picture on the clipboard in the host's own process, as an enhanced metafile as Office
// does, since Mono's X11 clipboard carries no picture from another process nor a Bitmap at all.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

public static class RevitHost
{
    [STAThread]
    public static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: RevitHost.exe <manifest.addin> [metric|imperial]");
            return 2;
        }
        string dir = Path.GetDirectoryName(Path.GetFullPath(args[0]));
        var commands = XDocument.Load(args[0]).Root.Elements("AddIn").Where(a => (string)a.Attribute("Type") == "Command").Select(a => new
        {
            Assembly = Path.Combine(dir, (string)a.Element("Assembly")),
            Class = (string)a.Element("FullClassName"),
            Text = (string)a.Element("Text") ?? ""
        }).ToList();
        Console.WriteLine("External Tools:");
        foreach (var c in commands)
            Console.WriteLine("  " + c.Class.Split('.').Last() + " (" + c.Text + ")");

        bool b_metric = args.Length < 2 || args[1].ToLowerInvariant() != "imperial";
        Document doc = new Document(b_metric ? DisplayUnit.METRIC : DisplayUnit.IMPERIAL);
        ExternalCommandData data = new ExternalCommandData(new UIApplication(new UIDocument(doc)));
        Console.WriteLine("Document: " + (b_metric ? "metric" : "imperial") + ", active view " + doc.ActiveView.Name + ". Type a command's name, or exit.");
        while (true)
        {
            Console.Write("> ");
            string line = Console.ReadLine();
            if (line == null || line.Trim() == "exit")
                return 0;
            if (line.Trim().StartsWith("clip "))
            {
                System.Windows.Forms.Clipboard.SetData(System.Windows.Forms.DataFormats.EnhancedMetafile, System.Drawing.Image.FromFile(line.Trim().Substring(5).Trim()));
                continue;
            }
            var cmd = commands.FirstOrDefault(c => string.Equals(c.Class.Split('.').Last(), line.Trim(), StringComparison.OrdinalIgnoreCase) || string.Equals(c.Text, line.Trim(), StringComparison.OrdinalIgnoreCase));
            if (cmd == null)
            {
                if (line.Trim() != "")
                    Console.WriteLine("No such command: " + line.Trim());
                continue;
            }
            string message = "";
            Result res;
            try
            {
                IExternalCommand command = (IExternalCommand)Assembly.LoadFrom(cmd.Assembly).CreateInstance(cmd.Class);
                res = command.Execute(data, ref message, new ElementSet());
            }
            catch (Exception e)
            {
                res = Result.Failed;
                message = e.ToString();
            }
            Console.WriteLine("Result: " + res + (message != "" ? ", message: " + message : ""));
            foreach (Element e in doc.Elements.OrderBy(e => e.Id.Value))
                Console.WriteLine("  " + e.Id + " " + e.GetType().Name + ": " + e.Describe());
        }
    }
}
