// Stand-in for the host's API (not the host): elements, ids and parameters, kept in memory by their document.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;

namespace Autodesk.Revit.DB
{
    public class ElementId : IEquatable<ElementId>
    {
        public static readonly ElementId InvalidElementId = new ElementId(-1L);

        public ElementId(long id) { Value = id; }

        public long Value { get; }

        public bool Equals(ElementId other) => other is not null && other.Value == Value;
        public override bool Equals(object obj) => Equals(obj as ElementId);
        public override int GetHashCode() => Value.GetHashCode();
        public override string ToString() => Value.ToString();
        public static bool operator ==(ElementId a, ElementId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ElementId a, ElementId b) => !(a == b);
    }

    public class Element : IDisposable
    {
        private readonly Dictionary<Guid, Entity> entities = new Dictionary<Guid, Entity>();
        internal readonly List<Parameter> parameters = new List<Parameter>();

        internal Element(Document document, string name = "")
        {
            Document = document;
            Name = name;
            Id = new ElementId(document.Add(this));
        }

        public ElementId Id { get; }
        public Document Document { get; }
        public virtual string Name { get; set; }

        /// <summary>
        /// Only connectors are given built-in parameters in this stub, so on any other element a
        /// built-in id gives null, whereas host elements carry many built-in parameters.
        /// </summary>
        public Parameter get_Parameter(BuiltInParameter parameterId) => parameters.FirstOrDefault(p => p.BuiltIn == parameterId);

        public IList<Parameter> GetOrderedParameters() => parameters.ToList();

        public GeometryElement get_Geometry(Options options)
        {
            if (options is null) throw new ArgumentNullException(nameof(options));
            IEnumerable<GeometryObject> objects = GetGeometryObjects();
            // options are only checked for null. Detail level, view and other settings never
            // change the geometry here, as they can in the host.
            return objects is null ? null : new GeometryElement(objects);
        }

        internal virtual IEnumerable<GeometryObject> GetGeometryObjects() => null;

        public Entity GetEntity(Schema schema) =>
            entities.TryGetValue(schema.GUID, out Entity entity) ? entity.Copy() : new Entity();

        public void SetEntity(Entity entity)
        {
            if (entity is null || !entity.IsValid()) throw new ArgumentException("The entity is not valid.", nameof(entity));
            Document.CheckModifiable();
            entities[entity.Schema.GUID] = entity.Copy();
        }

        public bool DeleteEntity(Schema schema)
        {
            Document.CheckModifiable();
            return entities.Remove(schema.GUID);
        }

        /// <summary>Releases the managed wrapper only; the element stays in its document.</summary>
        public void Dispose() { }
    }

    public abstract class ElementType : Element
    {
        internal ElementType(Document document, string name) : base(document, name) { }
    }

    public class Definition
    {
        internal Definition(string name) { Name = name; }
        public string Name { get; }
    }

    public class Parameter
    {
        private object value;

        internal Parameter(Element element, string name, StorageType storageType, BuiltInParameter builtIn = BuiltInParameter.INVALID, object initial = null)
        {
            Element = element;
            Definition = new Definition(name);
            StorageType = storageType;
            BuiltIn = builtIn;
            value = initial;
        }

        public Element Element { get; }
        public Definition Definition { get; }
        public StorageType StorageType { get; }
        internal BuiltInParameter BuiltIn { get; }

        public double AsDouble() => value is double d ? d : 0;
        public int AsInteger() => value is int i ? i : 0;
        public string AsString() => value as string;

        public bool Set(double newValue) => Store(StorageType.Double, newValue);
        public bool Set(int newValue) => Store(StorageType.Integer, newValue);
        public bool Set(string newValue) => Store(StorageType.String, newValue);

        private bool Store(StorageType type, object newValue)
        {
            if (type != StorageType) throw new InvalidOperationException($"Parameter '{Definition.Name}' does not store {type}.");
            Element.Document.CheckModifiable();
            value = newValue;
            return true;
        }

        public override string ToString() => $"{Definition.Name} = {value}";
    }

    public abstract class GenericForm : Element
    {
        internal GenericForm(Document document, Solid solid) : base(document, "") { Solid = solid; }
        internal Solid Solid { get; }
        internal override IEnumerable<GeometryObject> GetGeometryObjects() => new GeometryObject[] { Solid };
    }

    public class Extrusion : GenericForm
    {
        internal Extrusion(Document document, Solid solid) : base(document, solid) { }
    }

    public class Revolution : GenericForm
    {
        internal Revolution(Document document, Solid solid) : base(document, solid) { }
    }

    public class SketchPlane : Element
    {
        private readonly Plane plane;

        private SketchPlane(Document document, Plane plane) : base(document) { this.plane = plane; }

        public static SketchPlane Create(Document document, Plane plane) => new SketchPlane(document, plane);

        public Plane GetPlane() => plane;
    }

    public class ReferencePlane : Element
    {
        internal ReferencePlane(Document document, XYZ bubbleEnd, XYZ freeEnd, XYZ cutVector) : base(document, "Reference Plane")
        {
            BubbleEnd = bubbleEnd;
            FreeEnd = freeEnd;
            Normal = (freeEnd - bubbleEnd).CrossProduct(cutVector).Normalize();
        }

        public XYZ BubbleEnd { get; }
        public XYZ FreeEnd { get; }
        public XYZ Normal { get; }
    }

    public class View : Element
    {
        internal View(Document document, string name) : base(document, name) { UIView = new UI.UIView(Id); }
        internal UI.UIView UIView { get; }
        internal int Refreshes { get; set; }
        internal List<ElementId> ShownElements { get; } = new List<ElementId>();
    }

    public class View3D : View
    {
        internal View3D(Document document, string name) : base(document, name) { }
    }

    public class Color
    {
        public Color(byte red, byte green, byte blue) { Red = red; Green = green; Blue = blue; }
        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }
        public override string ToString() => $"RGB({Red}, {Green}, {Blue})";
    }

    public class Material : Element
    {
        private ElementId appearanceAssetId = ElementId.InvalidElementId;

        internal Material(Document document, string name) : base(document, name) { }

        public ElementId AppearanceAssetId
        {
            get => appearanceAssetId;
            set { Document.CheckModifiable(); appearanceAssetId = value; }
        }

        public Material Duplicate(string name)
        {
            if (new FilteredElementCollector(Document).OfClass(typeof(Material)).Any(m => m.Name == name))
                throw new ArgumentException($"A material named '{name}' already exists.", nameof(name));
            return new Material(Document, name) { appearanceAssetId = appearanceAssetId };
        }
    }

    public class AppearanceAssetElement : Element
    {
        internal AppearanceAssetElement(Document document, string name, Visual.Asset asset) : base(document, name) { Asset = asset; }

        internal Visual.Asset Asset { get; set; }

        public Visual.Asset GetRenderingAsset() => Asset.Copy();

        public AppearanceAssetElement Duplicate(string name) => new AppearanceAssetElement(Document, name, Asset.Copy());
    }

    public class Family : Element
    {
        internal Family(Document document, string name, IList<GeometryObject> forms) : base(document, name) { Forms = forms; }

        internal IList<GeometryObject> Forms { get; }

        public ISet<ElementId> GetFamilySymbolIds() => new HashSet<ElementId>(
            new FilteredElementCollector(Document).OfClass(typeof(FamilySymbol)).Where(s => ((FamilySymbol)s).Family == this).Select(s => s.Id));
    }

    public class FamilySymbol : ElementType
    {
        internal FamilySymbol(Family family, string name) : base(family.Document, name) { Family = family; }

        public Family Family { get; }
        public bool IsActive { get; private set; }

        public void Activate()
        {
            Document.CheckModifiable();
            IsActive = true;
        }

        internal override IEnumerable<GeometryObject> GetGeometryObjects() => Family.Forms;
    }

    public class FamilyInstance : Element
    {
        /// <summary>
        /// The instance is given no parameters, so get_Parameter on it always gives null, whereas
        /// host instances carry built-in parameters.
        /// </summary>
        internal FamilyInstance(Document document, FamilySymbol symbol, XYZ location) : base(document, symbol.Name)
        {
            Symbol = symbol;
            Location = location;
        }

        public FamilySymbol Symbol { get; }
        internal XYZ Location { get; }
    }

    public class ConnectorElement : Element
    {
        private ConnectorElement(Document document, Domain domain, ConnectorProfileType shape, Reference reference) : base(document, "Connector")
        {
            if (!document.IsFamilyDocument) throw new ArgumentException("Connectors are created in family documents only.");
            Domain = domain;
            Shape = shape;
            Face = reference?.Face ?? throw new ArgumentNullException(nameof(reference));
            if (shape == ConnectorProfileType.Round)
                Add(BuiltInParameter.RBS_CONNECTOR_DIAMETER_PARAM, StorageType.Double);
            else
            {
                Add(BuiltInParameter.RBS_CONNECTOR_HEIGHT_PARAM, StorageType.Double);
                Add(BuiltInParameter.RBS_CONNECTOR_WIDTH_PARAM, StorageType.Double);
            }
            bool duct = domain == Domain.DomainHvac;
            Add(duct ? BuiltInParameter.RBS_DUCT_FLOW_CONFIGURATION_PARAM : BuiltInParameter.RBS_PIPE_FLOW_CONFIGURATION_PARAM, StorageType.Integer);
            Add(duct ? BuiltInParameter.RBS_DUCT_FLOW_DIRECTION_PARAM : BuiltInParameter.RBS_PIPE_FLOW_DIRECTION_PARAM, StorageType.Integer);
            Add(duct ? BuiltInParameter.RBS_DUCT_LOSS_METHOD_PARAM : BuiltInParameter.RBS_PIPING_LOSS_METHOD_PARAM, StorageType.Integer);
            Add(duct ? BuiltInParameter.RBS_DUCT_COEFFICIENT_PARAM : BuiltInParameter.RBS_PIPING_SYSTEM_COEFFICIENT_PARAM, StorageType.Double);
            Add(duct ? BuiltInParameter.RBS_DUCT_FLOW_PARAM : BuiltInParameter.RBS_PIPE_FLOW_PARAM, StorageType.Double);
            Add(BuiltInParameter.RBS_CONNECTOR_LOW_END_PARAM, StorageType.String);
        }

        private void Add(BuiltInParameter id, StorageType type) => parameters.Add(new Parameter(this, id.ToString(), type, id));

        public Domain Domain { get; }
        public ConnectorProfileType Shape { get; }
        public DuctSystemType DuctSystemType { get; private set; }
        public PipeSystemType PipeSystemType { get; private set; }
        internal Face Face { get; }

        public static ConnectorElement CreatePipeConnector(Document familyDocument, PipeSystemType pipeSystemType, Reference planarFace) =>
            new ConnectorElement(familyDocument, Domain.DomainPiping, ConnectorProfileType.Round, planarFace) { PipeSystemType = pipeSystemType };

        public static ConnectorElement CreateDuctConnector(Document familyDocument, DuctSystemType ductSystemType, ConnectorProfileType profileShape, Reference planarFace) =>
            new ConnectorElement(familyDocument, Domain.DomainHvac, profileShape, planarFace) { DuctSystemType = ductSystemType };
    }
}
