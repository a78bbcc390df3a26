// Stand-in for the host's API (not the host): extensible storage and appearance assets, kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Field
    {
        internal Field(string name, Type valueType, bool isArray) { FieldName = name; ValueType = valueType; IsArray = isArray; }
        public string FieldName { get; }
        public Type ValueType { get; }
        internal bool IsArray { get; }
        public string Documentation { get; internal set; } = string.Empty;
    }

    public class FieldBuilder
    {
        private readonly Field field;
        internal FieldBuilder(Field field) { this.field = field; }

        public FieldBuilder SetDocumentation(string documentation)
        {
            field.Documentation = documentation;
            return this;
        }
    }

    public class Schema
    {
        private static readonly Dictionary<Guid, Schema> registered = new Dictionary<Guid, Schema>();
        private readonly List<Field> fields;

        private Schema(Guid guid, string name, List<Field> fields) { GUID = guid; SchemaName = name; this.fields = fields; }

        public Guid GUID { get; }
        public string SchemaName { get; }

        internal static IEnumerable<Schema> Registered => registered.Values.ToList();

        public static Schema Lookup(Guid guid) => registered.TryGetValue(guid, out Schema schema) ? schema : null;

        public Field GetField(string fieldName) => fields.FirstOrDefault(f => f.FieldName == fieldName);

        internal static Schema Register(Guid guid, string name, List<Field> fields)
        {
            if (!registered.ContainsKey(guid)) registered[guid] = new Schema(guid, name, fields);
            return registered[guid];
        }
    }

    public class SchemaBuilder
    {
        private readonly Guid guid;
        private readonly List<Field> fields = new List<Field>();
        private string name;

        public SchemaBuilder(Guid guid) { this.guid = guid; }

        public SchemaBuilder SetSchemaName(string schemaName)
        {
            name = schemaName;
            return this;
        }

        public FieldBuilder AddSimpleField(string fieldName, Type fieldType) => AddField(new Field(fieldName, fieldType, false));

        public FieldBuilder AddArrayField(string fieldName, Type fieldType) => AddField(new Field(fieldName, fieldType, true));

        private FieldBuilder AddField(Field field)
        {
            if (fields.Any(f => f.FieldName == field.FieldName)) throw new ArgumentException($"Field '{field.FieldName}' is already defined.");
            fields.Add(field);
            return new FieldBuilder(field);
        }

        /// <summary>Registers the schema for the process; a GUID built before gives the registered schema.</summary>
        public Schema Finish() => Schema.Register(guid, name, fields);
    }

    public class Entity
    {
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Entity() { }

        public Entity(Schema schema) { Schema = schema ?? throw new ArgumentNullException(nameof(schema)); }

        public Schema Schema { get; }

        public bool IsValid() => Schema is not null;

        public void Set<FieldType>(string fieldName, FieldType value)
        {
            Field field = FindField(fieldName);
            Type expected = field.IsArray ? typeof(IList<>).MakeGenericType(field.ValueType) : field.ValueType;
            if (typeof(FieldType) != expected) throw new ArgumentException($"Field '{fieldName}' holds {expected}, not {typeof(FieldType)}.");
            values[fieldName] = field.IsArray ? NewList(field, value) : value;
        }

        public FieldType Get<FieldType>(Field field) => Get<FieldType>(field?.FieldName);

        public FieldType Get<FieldType>(string fieldName)
        {
            Field field = FindField(fieldName);
            if (values.TryGetValue(fieldName, out object value))
                return field.IsArray ? (FieldType)NewList(field, value) : (FieldType)value;
            return field.IsArray ? (FieldType)NewList(field, Array.CreateInstance(field.ValueType, 0)) : default;
        }

        private Field FindField(string fieldName)
        {
            if (!IsValid()) throw new InvalidOperationException("The entity is not valid.");
            return Schema.GetField(fieldName) ?? throw new ArgumentException($"The schema has no field '{fieldName}'.");
        }

        /// <summary>A new list of the field's item type holding the items, so that no caller shares a stored list.</summary>
        private static object NewList(Field field, object items) => Activator.CreateInstance(typeof(List<>).MakeGenericType(field.ValueType), items);

        internal Entity Copy()
        {
            var copy = new Entity(Schema);
            foreach (var pair in values) copy.values[pair.Key] = Schema.GetField(pair.Key).IsArray ? NewList(Schema.GetField(pair.Key), pair.Value) : pair.Value;
            return copy;
        }
    }
}

namespace Autodesk.Revit.DB.Visual
{
    public class AssetProperty
    {
        internal AssetProperty(string name) { Name = name; }
        public string Name { get; }
        internal virtual AssetProperty Copy() => new AssetProperty(Name);
    }

    public class AssetPropertyDouble : AssetProperty
    {
        internal AssetPropertyDouble(string name) : base(name) { }
        public double Value { get; set; }
        internal override AssetProperty Copy() => new AssetPropertyDouble(Name) { Value = Value };
    }

    public class AssetPropertyDoubleArray4d : AssetProperty
    {
        private double[] values = { 0.5, 0.5, 0.5, 1 };
        internal AssetPropertyDoubleArray4d(string name) : base(name) { }

        /// <summary>
        /// This stub sets the color on any instance without checking for an open edit scope, unlike
        /// Revit, where asset properties can only be changed on the editable asset returned by
        /// AppearanceAssetEditScope.Start.
        /// </summary>
        public void SetValueAsColor(Color color) => values = new[] { color.Red / 255.0, color.Green / 255.0, color.Blue / 255.0, 1 };

        public Color GetValueAsColor() => new Color((byte)Math.Round(values[0] * 255), (byte)Math.Round(values[1] * 255), (byte)Math.Round(values[2] * 255));

        internal override AssetProperty Copy() => new AssetPropertyDoubleArray4d(Name) { values = (double[])values.Clone() };
    }

    public class Asset
    {
        private readonly List<AssetProperty> properties;

        internal Asset(string name, IEnumerable<AssetProperty> properties) { Name = name; this.properties = properties.ToList(); }

        public string Name { get; }
        public int Size => properties.Count;

        public AssetProperty FindByName(string name) => properties.FirstOrDefault(p => p.Name == name);

        internal Asset Copy() => new Asset(Name, properties.Select(p => p.Copy()));
    }

    /// <summary>Edits a copy of an appearance asset; Commit writes the copy back to its element.</summary>
    public class AppearanceAssetEditScope : IDisposable
    {
        private readonly Document document;
        private AppearanceAssetElement element;
        private Asset editable;

        public AppearanceAssetEditScope(Document document) { this.document = document; }

        public bool IsActive => editable is not null;

        public Asset Start(ElementId assetElementId)
        {
            if (IsActive) throw new InvalidOperationException("The edit scope is already started.");
            element = document.GetElement(assetElementId) as AppearanceAssetElement
                ?? throw new ArgumentException("The id is not an appearance asset element.", nameof(assetElementId));
            return editable = element.Asset.Copy();
        }

        /// <summary>
        /// The forceUpdate argument is ignored in this stub, which only swaps the edited copy in as
        /// the element's asset. In Revit, the argument controls whether the displayed appearance is
        /// refreshed straight away.
        /// </summary>
        public void Commit(bool forceUpdate)
        {
            if (!IsActive) throw new InvalidOperationException("The edit scope is not started.");
            document.CheckModifiable();
            element.Asset = editable;
            editable = null;
        }

        public void Cancel() => editable = null;

        public void Dispose() => Cancel();
    }
}
