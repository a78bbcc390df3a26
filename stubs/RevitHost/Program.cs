// Plays the host program's part and no more: reads the add-in manifest, loads the plug-in into the host's
// stand-in (stubs/RevitAPI), presses its buttons as steps from standard input, and prints what the documents hold.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;

namespace RevitHost
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: mono RevitHost.exe <path to CaltaRia.addin>");
                return 2;
            }

            string manifestFolder = Path.GetDirectoryName(Path.GetFullPath(args[0]));
            // Only the first AddIn entry whose Type is Application is loaded, and any other
            // entries in the manifest are ignored, whereas Revit also registers AddIn entries of
            // Type Command that a manifest declares.
            XElement addIn = XDocument.Load(args[0]).Root.Elements("AddIn").First(a => (string)a.Attribute("Type") == "Application");
            Assembly plugin = Assembly.LoadFrom(Path.Combine(manifestFolder, (string)addIn.Element("Assembly")));
            var external = (IExternalApplication)Activator.CreateInstance(plugin.GetType((string)addIn.Element("FullClassName"), true));

            var application = new Application { FamilyTemplatePath = manifestFolder };
            var uiApplication = new UIApplication(application);
            var controlled = new UIControlledApplication(uiApplication);

            Console.WriteLine($"OnStartup: {external.OnStartup(controlled)}");
            foreach (var tab in uiApplication.ribbon)
            {
                Console.WriteLine($"Tab {tab.Key}");
                foreach (RibbonPanel panel in tab.Value)
                {
                    Console.WriteLine($"  Panel {panel.Name}");
                    foreach (RibbonItem item in panel.GetItems())
                        Console.WriteLine($"    {item.Name} '{item.ItemText}' enabled={item.Enabled} command={(item as PushButton)?.ClassName}");
                }
            }

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0) continue;
                Console.WriteLine($"> {line}");
                if (line == "new")
                {
                    string template = Directory.GetFiles(Path.Combine(manifestFolder, "Template"), "*.rfa", SearchOption.AllDirectories).First();
                    uiApplication.Activate(application.NewFamilyDocument(template));
                    continue;
                }

                Type commandType = plugin.GetType(line);
                if (commandType is null)
                {
                    Console.WriteLine($"No command {line} in {plugin.GetName().Name}.");
                    continue;
                }
                var command = (IExternalCommand)Activator.CreateInstance(commandType);
                string message = string.Empty;
                Console.WriteLine($"Result: {command.Execute(new ExternalCommandData { Application = uiApplication }, ref message, new ElementSet())}");
                // Idling is raised exactly once after each command here, whereas Revit raises it
                // again and again while it is idle, with no tie to command runs.
                uiApplication.RaiseIdling();
                foreach (Document document in application.Documents) Print(document);
            }

            foreach (Document document in application.Documents.ToList()) document.Close(false);
            uiApplication.RaiseApplicationClosing();
            Console.WriteLine($"OnShutdown: {external.OnShutdown(controlled)}");
            return 0;
        }

        private static void Print(Document document)
        {
            Console.WriteLine($"Document {document.Title} ({(document.IsFamilyDocument ? "family" : "project")}), view zoomed {document.ActiveView.UIView.Zooms} time(s)");
            foreach (Element element in document.Elements)
            {
                switch (element)
                {
                    case Family family when family != document.OwnerFamily:
                        Console.WriteLine($"  Family {family.Id} {family.Name}, {family.Forms.Count} form(s)");
                        foreach (Solid solid in family.Forms.OfType<Solid>())
                            Console.WriteLine($"    Form: {Faces(document, solid)}");
                        break;
                    case FamilySymbol symbol:
                        Console.WriteLine($"  Symbol {symbol.Id} {symbol.Name} of {symbol.Family.Name}, active={symbol.IsActive}");
                        foreach (Parameter parameter in symbol.GetOrderedParameters())
                        {
                            FamilyParameter associated = document.FamilyManager?.GetAssociatedFamilyParameter(parameter);
                            Console.WriteLine($"    {Value(parameter)}{(associated is null ? "" : $" -> associated to {associated.Definition.Name}")}");
                        }
                        break;
                    case FamilyInstance instance:
                        Console.WriteLine($"  Instance {instance.Id} of {instance.Symbol.Name} ({instance.Symbol.Family.Name}) at {instance.Location}");
                        break;
                    case GenericForm form:
                        Console.WriteLine($"  {form.GetType().Name} {form.Id}: {Faces(document, form.Solid)}");
                        break;
                    case ConnectorElement connector:
                        string system = connector.Domain == Domain.DomainHvac ? connector.DuctSystemType.ToString() : connector.PipeSystemType.ToString();
                        Console.WriteLine($"  Connector {connector.Id} {connector.Domain} {connector.Shape} {system}: "
                            + string.Join(", ", connector.GetOrderedParameters().Select(Value)));
                        break;
                    case FamilyParameter parameter:
                        Console.WriteLine($"  FamilyParameter {parameter.Id} {parameter.Definition.Name} ({parameter.StorageType}): "
                            + string.Join(", ", document.FamilyManager.Types.Cast<FamilyType>().Select(t => $"{t.Name}={t.Values(parameter)}")));
                        break;
                }
            }

            foreach (Schema schema in Schema.Registered)
            {
                Entity entity = document.OwnerFamily?.GetEntity(schema);
                if (entity?.IsValid() == true)
                    Console.WriteLine($"  Schema {schema.SchemaName}: " + string.Join("; ", entity.values.Select(v =>
                        $"{v.Key}={(v.Value is System.Collections.IEnumerable list && !(v.Value is string) ? string.Join(",", list.Cast<object>()) : v.Value)}")));
            }
        }

        private static string Value(Parameter parameter) => parameter.StorageType switch
        {
            StorageType.Double => $"{parameter.Definition.Name}={parameter.AsDouble():0.####}",
            StorageType.Integer => $"{parameter.Definition.Name}={parameter.AsInteger()}",
            _ => $"{parameter.Definition.Name}={parameter.AsString()}",
        };

        private static string Faces(Document document, Solid solid) => $"{solid.Faces.Size} face(s); painted: " + string.Join(", ",
            solid.Faces.GroupBy(f => document.GetElement(document.GetPaintedMaterial(ElementId.InvalidElementId, f))?.Name ?? "none")
                .Select(g => $"{g.Count()} {g.Key}"));
    }
}
