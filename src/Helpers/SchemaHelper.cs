/*
 * Stores and reads a file path and a list of integer element ids on a Revit Family through
 * extensible storage under one fixed GUID. Reads find the schema with Schema.Lookup. Writes
 * rebuild the schema with SchemaBuilder, fill a fresh Entity and attach it with SetEntity. The
 * update path deletes the existing entity first. The read helpers throw when the schema or the
 * entity is absent, while IsFamilySchemaExist reports those cases as false.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using CaltaRia.Extensions;

namespace CaltaRia.Helpers
{
    internal static class SchemaHelper
    {
        private const string SCHEMA_NAME = "CaltaRia";
        private const string SCHEMA_DOCUMENTATION = "Alvifen family elemetsId";

        public static bool IsFamilySchemaExist(Family family)
        {
            Schema schema = GetFamilySchema();
            if (schema == null)
            {
                return false;
            }

            Entity entity = family?.GetEntity(schema);
            // A null family gives a null entity, and the bool? comparison treats that the same as
            // an invalid entity.
            if (entity?.IsValid() != true)
            {
                return false;
            }

            // An entity that holds an empty FilePath also counts as absent.
            string filePath = entity.Get<string>(schema.GetField("FilePath"));
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }

            return true;
        }

        public static string GetFamilySchemaFilePath(Family family)
        {
            KeyValuePair<Schema, Entity> schemaData = GetFamilySchemaData(family);
            Schema schema = schemaData.Key;
            Entity documentSchema = schemaData.Value;
            string filePath = documentSchema.Get<string>(schema.GetField("FilePath"));
            if(string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentNullException(nameof(filePath));
            }

            return filePath;
        }

        public static IList<int> GetFamilySchemaElementsId(Family family)
        {
            KeyValuePair<Schema, Entity> schemaData = GetFamilySchemaData(family);
            Schema schema = schemaData.Key;
            Entity documentSchema = schemaData.Value;
            // If the family has no entity for this schema, GetDocumentSchema has already thrown
            // before this point.
            IList<int> elementsId = documentSchema.Get<IList<int>>(schema.GetField("ElementsId"));
            elementsId.ThrowIfNull(nameof(elementsId));
            return elementsId;
        }

        public static void SetFamilyEntity(Family family, string pathToFile)
        {
            Entity entity = GetFamilyEntity();
            // Only FilePath is set here; ElementsId is left unset.
            entity.Set<string>("FilePath", pathToFile);

            family.SetEntity(entity);
        }

        public static void UpdateFamilyEntity(Family family, string pathToFile, IList<int> elementsId)
        {
            // The schema must already be registered, because ClearFamilySchema looks it up and
            // checks it with ThrowIfNull before anything is written.
            ClearFamilySchema(family);

            Entity entity = GetFamilyEntity();
            entity.Set("FilePath", pathToFile);
            entity.Set("ElementsId", elementsId);

            family.SetEntity(entity);
        }

        private static Schema GetFamilySchema()
        {
            Guid schemaId = GetFamilySchemaId();
            // Lookup finds the schema only if it already exists in the session; otherwise it
            // returns null.
            Schema schema = Schema.Lookup(schemaId);
            return schema;
        }

        private static Entity GetFamilyEntity()
        {
            // The schema is rebuilt on every write from the same GUID and field definitions that
            // the read path uses.
            Schema schema = CreateFamilySchema();
            Entity entity = new Entity(schema);

            return entity;
        }

        private static KeyValuePair<Schema, Entity> GetFamilySchemaData(Family family)
        {
            Schema schema = GetFamilySchema();
            schema.ThrowIfNull(nameof(schema));

            Entity documentSchema = GetDocumentSchema(family, schema);

            return new KeyValuePair<Schema, Entity>(schema, documentSchema);
        }

        private static Entity GetDocumentSchema(Family family, Schema schema)
        {
            Entity documentSchema = family.GetEntity(schema);
            // IsValid is false when the family holds no entity for this schema.
            if (!documentSchema.IsValid())
            {
                throw new ArgumentNullException(nameof(documentSchema));
            }

            return documentSchema;
        }

        private static void ClearFamilySchema(Family family)
        {
            Schema schema = GetFamilySchema();
            schema.ThrowIfNull(nameof(schema));

            family.DeleteEntity(schema);
        }

        private static Schema CreateFamilySchema()
        {
            SchemaBuilder schemaBuilder = new SchemaBuilder(GetFamilySchemaId());
            schemaBuilder.SetSchemaName(SCHEMA_NAME);
            schemaBuilder.AddSimpleField("FilePath", typeof(string));
            // ElementsId is an Int32 array field, matching the IList<int> used by the getter and
            // by UpdateFamilyEntity.
            FieldBuilder elementIdFieldBuilder = schemaBuilder.AddArrayField("ElementsId", typeof(Int32));
            elementIdFieldBuilder.SetDocumentation(SCHEMA_DOCUMENTATION);

            return schemaBuilder.Finish();
        }

        private static Guid GetFamilySchemaId()
        {
            // Lookup and creation both use this GUID, so they refer to the same schema.
            return new Guid("C7D0DDAE-D908-4238-82C6-BA4D23E6F9C0");
        }
    }
}
