// Stand-in for the host's API (not the host): documents, transactions, collectors and the family manager, in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.DB
{
    public class Document
    {
        /// <summary>Documents saved in this process, by path, so that LoadFamily can read them back.</summary>
        private static readonly Dictionary<string, Document> saved = new Dictionary<string, Document>(StringComparer.OrdinalIgnoreCase);
        private static int documentCount;

        private readonly SortedDictionary<long, Element> elements = new SortedDictionary<long, Element>();
        private readonly Dictionary<Face, ElementId> paints = new Dictionary<Face, ElementId>();
        private long nextId = 1;
        private bool building = true;

        internal Document(ApplicationServices.Application application, bool isFamily)
        {
            Application = application;
            IsFamilyDocument = isFamily;
            DocumentId = ++documentCount;
            Title = (isFamily ? "Family" : "Project") + DocumentId;
            if (isFamily)
            {
                OwnerFamily = new Family(this, Title, new List<GeometryObject>());
                FamilyCreate = new Creation.FamilyItemFactory(this);
                FamilyManager = new FamilyManager(this);
            }
            ActiveView = new View3D(this, "{3D}");
            var asset = new Visual.Asset("Generic", new Visual.AssetProperty[]
            {
                new Visual.AssetPropertyDoubleArray4d("generic_diffuse"),
                new Visual.AssetPropertyDouble("generic_transparency"),
            });
            new Material(this, "Default").AppearanceAssetId = new AppearanceAssetElement(this, "Generic", asset).Id;
            building = false;
        }

        public ApplicationServices.Application Application { get; }
        public bool IsFamilyDocument { get; }
        public Family OwnerFamily { get; }
        public Creation.FamilyItemFactory FamilyCreate { get; }
        public FamilyManager FamilyManager { get; }
        public string Title { get; private set; }
        public string PathName { get; private set; } = string.Empty;
        internal int DocumentId { get; }
        internal View ActiveView { get; }
        internal Transaction OpenTransaction { get; set; }
        internal IEnumerable<Element> Elements => elements.Values.ToList();
        internal long LastId => nextId - 1;

        internal long Add(Element element)
        {
            CheckModifiable();
            elements.Add(nextId, element);
            return nextId++;
        }

        internal void CheckModifiable()
        {
            // Throws System.InvalidOperationException, whereas the host throws its own
            // ModificationOutsideTransactionException, so a catch written for one of these types
            // does not catch the other.
            if (!building && OpenTransaction is null)
                throw new InvalidOperationException("Modifying the document is forbidden outside of a transaction.");
        }

        public Element GetElement(ElementId id) => id is not null && elements.TryGetValue(id.Value, out Element element) ? element : null;

        /// <summary>
        /// Always overwrites the file and writes only one line of text rather than a family file,
        /// whereas the host by default refuses to overwrite an existing file.
        /// </summary>
        public void SaveAs(string filepath)
        {
            if (OpenTransaction is not null) throw new InvalidOperationException("The document has an open transaction.");
            string original = PathName;
            File.WriteAllText(filepath, "Family document saved by the host's stand-in: " + Title + Environment.NewLine);
            // Only files saved this way in this process can be read back by LoadFamily; a real
            // family file on disk cannot.
            saved[Path.GetFullPath(filepath)] = this;
            PathName = filepath;
            Title = FileStem(filepath);
            Application.Raise(Application.documentSavedAs, new DocumentSavedAsEventArgs(this, original));
        }

        /// <summary>
        /// Ignores saveModified and never saves, whereas the host saves the changes first when
        /// saveModified is true.
        /// </summary>
        public bool Close(bool saveModified)
        {
            Application.documents.Remove(this);
            Application.Raise(Application.documentClosed, new DocumentClosedEventArgs(DocumentId));
            return true;
        }

        public bool LoadFamily(string filename, out Family family)
        {
            family = null;
            CheckModifiable();
            string name = FileStem(filename);
            if (!File.Exists(filename) || !saved.TryGetValue(Path.GetFullPath(filename), out Document source)
                || Elements.OfType<Family>().Any(f => f.Name == name))
                return false;

            var forms = source.Elements.OfType<GenericForm>().ToList();
            family = new Family(this, name, forms.Select(f => (GeometryObject)f.Solid).ToList());
            foreach (FamilyType type in source.FamilyManager.Types)
            {
                var symbol = new FamilySymbol(family, type.Name);
                foreach (FamilyParameter parameter in source.FamilyManager.Parameters)
                    symbol.parameters.Add(new Parameter(symbol, parameter.Definition.Name, parameter.StorageType, initial: type.Values(parameter)));
            }
            // The family's materials come with it, and so do the paints on its faces.
            foreach (var paint in source.paints)
            {
                string materialName = source.GetElement(paint.Value).Name;
                Material material = Elements.OfType<Material>().FirstOrDefault(m => m.Name == materialName) ?? new Material(this, materialName);
                paints[paint.Key] = material.Id;
            }
            Application.Raise(Application.familyLoaded, new FamilyLoadedIntoDocumentEventArgs(this, name));
            return true;
        }

        public void Paint(ElementId elementId, Face face, ElementId materialId)
        {
            CheckModifiable();
            if (!(GetElement(elementId) is GenericForm form) || !form.Solid.Faces.Contains(face))
                throw new ArgumentException("The face does not belong to the element.", nameof(face));
            if (!(GetElement(materialId) is Material))
                throw new ArgumentException("The id is not a material of this document.", nameof(materialId));
            paints[face] = materialId;
        }

        public ElementId GetPaintedMaterial(ElementId elementId, Face face) =>
            paints.TryGetValue(face, out ElementId id) ? id : ElementId.InvalidElementId;

        public ICollection<ElementId> Delete(ICollection<ElementId> elementIds)
        {
            CheckModifiable();
            var missing = elementIds.FirstOrDefault(id => GetElement(id) is null);
            if (missing is not null) throw new ArgumentException($"Element {missing} is not in the document.", nameof(elementIds));

            var deleted = new List<ElementId>();
            foreach (Element element in elementIds.Select(GetElement).ToList())
            {
                var dependents = Elements.Where(e => e is FamilySymbol s && s.Family == element
                    || e is FamilyInstance i && (i.Symbol == element || i.Symbol.Family == element));
                foreach (Element removed in dependents.Concat(new[] { element }).Where(e => elements.Remove(e.Id.Value)))
                {
                    deleted.Add(removed.Id);
                    if (removed is FamilyParameter parameter) FamilyManager.Forget(parameter);
                }
            }
            return deleted;
        }

        internal void RemoveAfter(long lastId)
        {
            foreach (long id in elements.Keys.Where(id => id > lastId).ToList())
                elements.Remove(id);
        }

        private static string FileStem(string path) => Path.GetFileNameWithoutExtension(path.Split('\\', '/').Last());
    }

    public class Transaction : IDisposable
    {
        private readonly Document document;
        private readonly string name;
        private TransactionStatus status = TransactionStatus.Uninitialized;
        private long lastId;

        public Transaction(Document document, string name)
        {
            this.document = document ?? throw new ArgumentNullException(nameof(document));
            this.name = name;
        }

        public string GetName() => name;

        public TransactionStatus Start()
        {
            if (document.OpenTransaction is not null)
                throw new InvalidOperationException($"Transaction '{document.OpenTransaction.name}' is still open on the document.");
            document.OpenTransaction = this;
            lastId = document.LastId;
            return status = TransactionStatus.Started;
        }

        public TransactionStatus Commit()
        {
            End();
            return status = TransactionStatus.Committed;
        }

        /// <summary>Takes out the elements that were created since Start.</summary>
        public TransactionStatus RollBack()
        {
            End();
            // Only removes elements created since Start. Parameter values, paints, entities, types
            // and deletions made in the transaction stay as they are, whereas the host restores
            // the whole document.
            document.RemoveAfter(lastId);
            return status = TransactionStatus.RolledBack;
        }

        private void End()
        {
            if (status != TransactionStatus.Started) throw new InvalidOperationException("The transaction has not been started.");
            document.OpenTransaction = null;
        }

        public void Dispose()
        {
            if (status == TransactionStatus.Started) RollBack();
        }
    }

    public class FilteredElementCollector : IEnumerable<Element>
    {
        private IEnumerable<Element> elements;

        /// <summary>
        /// Iterates every element with no filter at all, whereas the host refuses to iterate or
        /// extract elements until a filter has been applied.
        /// </summary>
        public FilteredElementCollector(Document document) { elements = document.Elements; }

        public FilteredElementCollector OfClass(Type type)
        {
            elements = elements.Where(type.IsInstanceOfType);
            return this;
        }

        public FilteredElementCollector WhereElementIsNotElementType()
        {
            elements = elements.Where(e => !(e is ElementType));
            return this;
        }

        public IList<Element> ToElements() => elements.ToList();

        public IEnumerator<Element> GetEnumerator() => elements.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class FamilyParameter : Element
    {
        internal FamilyParameter(Document document, string name, ForgeTypeId spec) : base(document, name)
        {
            Definition = new Definition(name);
            StorageType = SpecTypeId.GetStorageType(spec);
        }

        public Definition Definition { get; }
        public StorageType StorageType { get; }
    }

    public class FamilyParameterSet : IEnumerable
    {
        private readonly List<FamilyParameter> parameters;
        internal FamilyParameterSet(IEnumerable<FamilyParameter> parameters) { this.parameters = parameters.ToList(); }
        public IEnumerator GetEnumerator() => parameters.GetEnumerator();
    }

    public class FamilyType
    {
        internal readonly Dictionary<FamilyParameter, object> values = new Dictionary<FamilyParameter, object>();

        internal FamilyType(string name) { Name = name; }

        public string Name { get; }
        public double? AsDouble(FamilyParameter parameter) => Values(parameter) as double?;
        public int? AsInteger(FamilyParameter parameter) => Values(parameter) as int?;
        public string AsString(FamilyParameter parameter) => Values(parameter) as string;
        internal object Values(FamilyParameter parameter) => values.TryGetValue(parameter, out object value) ? value : null;
    }

    public class FamilyTypeSet : IEnumerable
    {
        private readonly List<FamilyType> types;
        internal FamilyTypeSet(IEnumerable<FamilyType> types) { this.types = types.ToList(); }
        public int Size => types.Count;
        public IEnumerator GetEnumerator() => types.GetEnumerator();
    }

    public class FamilyManager
    {
        private readonly Document document;
        private readonly List<FamilyType> types = new List<FamilyType>();
        private readonly Dictionary<Parameter, FamilyParameter> associations = new Dictionary<Parameter, FamilyParameter>();
        private FamilyType currentType;

        internal FamilyManager(Document document) { this.document = document; }

        private IEnumerable<FamilyParameter> All => document.Elements.OfType<FamilyParameter>();

        public FamilyParameterSet Parameters => new FamilyParameterSet(All);
        public FamilyTypeSet Types => new FamilyTypeSet(types);

        public FamilyType CurrentType
        {
            get => currentType;
            set
            {
                document.CheckModifiable();
                currentType = types.Contains(value) ? value : throw new ArgumentException("The type is not a type of this family.");
            }
        }

        public FamilyParameter get_Parameter(string name) => All.FirstOrDefault(p => p.Definition.Name == name);

        /// <summary>
        /// groupTypeId and isInstance are ignored, so all parameters behave alike here, unlike the
        /// host, where they set the group and whether the value is held per instance or per type.
        /// </summary>
        public FamilyParameter AddParameter(string parameterName, ForgeTypeId groupTypeId, ForgeTypeId specTypeId, bool isInstance)
        {
            if (string.IsNullOrEmpty(parameterName) || get_Parameter(parameterName) is not null)
                throw new ArgumentException($"The parameter name '{parameterName}' is empty or already in use.");
            return new FamilyParameter(document, parameterName, specTypeId);
        }

        public FamilyType NewType(string typeName)
        {
            document.CheckModifiable();
            if (types.Any(t => t.Name == typeName)) throw new ArgumentException($"The type '{typeName}' already exists.");
            types.Add(currentType = new FamilyType(typeName));
            return currentType;
        }

        public void Set(FamilyParameter familyParameter, double value) => Store(familyParameter, StorageType.Double, value);
        public void Set(FamilyParameter familyParameter, int value) => Store(familyParameter, StorageType.Integer, value);
        public void Set(FamilyParameter familyParameter, string value) => Store(familyParameter, StorageType.String, value);

        private void Store(FamilyParameter parameter, StorageType type, object value)
        {
            document.CheckModifiable();
            if (currentType is null) throw new InvalidOperationException("The family has no current type.");
            if (parameter.StorageType != type) throw new ArgumentException($"Parameter '{parameter.Definition.Name}' does not store {type}.");
            currentType.values[parameter] = value;
        }

        /// <summary>
        /// Accepts any parameter of an element in this document other than a family parameter,
        /// whatever its kind, whereas the host allows only parameters it can drive from the family.
        /// </summary>
        public bool CanElementParameterBeAssociated(Parameter elementParameter) =>
            elementParameter?.Element?.Document == document && elementParameter.Element is not FamilyParameter;

        public void AssociateElementParameterToFamilyParameter(Parameter elementParameter, FamilyParameter familyParameter)
        {
            document.CheckModifiable();
            if (!CanElementParameterBeAssociated(elementParameter))
                throw new ArgumentException("The element parameter cannot be associated.");
            if (familyParameter.StorageType != elementParameter.StorageType)
                throw new ArgumentException("The parameters do not store the same type.");
            associations[elementParameter] = familyParameter;
        }

        public FamilyParameter GetAssociatedFamilyParameter(Parameter elementParameter) =>
            associations.TryGetValue(elementParameter, out FamilyParameter parameter) && document.GetElement(parameter.Id) is not null ? parameter : null;

        internal void Forget(FamilyParameter parameter)
        {
            types.ForEach(t => t.values.Remove(parameter));
            foreach (var association in associations.Where(a => a.Value == parameter).ToList())
                associations.Remove(association.Key);
        }
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Structure;

    public class Application
    {
        public Options NewGeometryOptions() => new Options();
    }

    public class FamilyItemFactory
    {
        private readonly Document document;

        internal FamilyItemFactory(Document document) { this.document = document; }

        /// <summary>
        /// isSolid is ignored, so a void extrusion is built as a solid, unlike in the host.
        /// </summary>
        public Extrusion NewExtrusion(bool isSolid, CurveArrArray profile, SketchPlane sketchPlane, double end)
        {
            // As in the host, the profile must lie in the sketch plane.
            Plane plane = sketchPlane.GetPlane();
            if (profile.SelectMany(loop => loop).Any(c => Math.Abs((c.GetEndPoint(0) - plane.Origin).DotProduct(plane.Normal)) > 1e-9))
                throw new ArgumentException("The profile is not in the sketch plane.");
            return new Extrusion(document, SolidBuilder.Extrude(profile, plane.Normal, end));
        }

        /// <summary>
        /// isSolid is ignored, so a void revolution is built as a solid, unlike in the host. The
        /// sketch plane is not used, and the profile is not checked against it.
        /// </summary>
        public Revolution NewRevolution(bool isSolid, CurveArrArray profile, SketchPlane sketchPlane, Line axis, double startAngle, double endAngle) =>
            new Revolution(document, SolidBuilder.Revolve(profile, axis, startAngle, endAngle));

        public ReferencePlane NewReferencePlane(XYZ bubbleEnd, XYZ freeEnd, XYZ cutVec, View pView) =>
            new ReferencePlane(document, bubbleEnd, freeEnd, cutVec);

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, StructuralType structuralType)
        {
            if (symbol is null || symbol.Document != document) throw new ArgumentException("The symbol is not in this document.");
            if (!symbol.IsActive) throw new InvalidOperationException("The symbol is not active.");
            return new FamilyInstance(document, symbol, location);
        }
    }
}
