using CaltaRia.Entities;
using CaltaRia.Enumeration;
using CaltaRia.Extensions;
using CaltaRia.Helpers;
using CaltaRia.Properties;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using XYZ = Autodesk.Revit.DB.XYZ;

namespace CaltaRia
{
    /// <summary>
    /// Turns parsed module data into temporary family files, loads them into the active project,
    /// places one instance per type, adds connectors and collects the created element ids for the
    /// schema.
    /// </summary>
    internal class AlvifenFamilies
    {
        /// <summary>
        /// Name for extrusion temporary file
        /// </summary>
        private const string TEMPORARY_FILE_NAME = "Extrusion";

        private UIApplication uIApplication = null;
        /// <summary>
        /// Document that was opened when creating a family. Not a document that will be loaded from a file.
        /// </summary>
        private Document activeDocument = null;
        /// <summary>
        /// Properies which belong to the extrusion, not the module. For example - connector properties id, name, model, alvifenDescription
        /// </summary>
        private IEnumerable<PropertyEntity>? baseFamilyProperties = null;
        /// <summary>
        /// Gets the family document model ID for later extraction by FamilyInstance collector.
        /// </summary>
        private readonly Dictionary<int, FamilyInstance> familyInstances = new Dictionary<int, FamilyInstance>();
        /// <summary>
        /// Used to add schema information to those revit elements created and which loaded from documents. Not obvious.
        /// </summary>
        private List<int>? elementsIdToSchema = null;
        /// <summary>
        /// Path to the CaltaRia folder
        /// </summary>
        private string temporaryDirectory = string.Empty;
        /// <summary>
        /// Path to the opened user file.
        /// </summary>
        private string pathToInputFile = string.Empty;
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The folder path is used as is when building temporary file names, so it should not end
        /// with a separator.
        /// </summary>
        public AlvifenFamilies(UIApplication application, Document document, string pathToFile, string pathToFolder)
        {
            uIApplication = application;
            activeDocument = document;
            temporaryDirectory = pathToFolder;
            pathToInputFile = pathToFile;
            elementsIdToSchema = new List<int>();
        }

        /// <summary>
        /// Builds full project
        /// </summary>
        /// <param name="data">Alvifen data</param>
        public void BuildProject(AlvifenData data)
        {
            // Every module is built and saved before anything is loaded, so the temporary files
            // must all exist until LoadFamilies deletes them.
            List<DocumentData> documentsData = CreateFamiliesDocument(data);
            if (documentsData.Any())
            {
                LoadFamilies(documentsData, data);
            }
        }

        /// <summary>
        /// Creates families documents and saves them to the family_manager tempopary folder.
        /// </summary>
        /// <param name="data">Data obtained as a result of csv files parsing.</param>
        /// <returns>Dictionary, where int is model id and string is path to temporary document</returns>
        public List<DocumentData> CreateFamiliesDocument(AlvifenData data)
        {
            List<DocumentData> documentsData = new List<DocumentData>();

            // Each module gets its own family document; a module whose box cannot be built stops
            // the whole loop, and earlier temporary files stay on disk until the clean-up.
            foreach (ModuleEntity module in data.Modules)
            {
                logger.Info($"Beginning to create module {module.ComponentID}.");
                Dictionary<DoorEntity, Extrusion> doorGeometries = new Dictionary<DoorEntity, Extrusion>();
                Document familyDoc = GetNewFamilyDocument();

                logger.Info("Creating module extrusion.");
                Extrusion moduleGeometry;
                IDictionary<FaceType, PlanarFace> moduleFaces;
                try
                {
                    moduleGeometry = GeometryUtil.CreateModuleExtrusion(familyDoc, module);

                    moduleFaces = FaceUtil.CreateGeometryFaceMap
                        (GeometryElementUtil.GetGeometryElement(familyDoc, moduleGeometry));
                }
                catch
                {
                    // The family document is not left open when its module fails.
                    familyDoc.Close(false);
                    throw;
                }

                logger.Info("Creating connectors extrusions.");
                foreach (FaceEntity face in data.Faces.Where(p => p.ModuleID == module.ComponentID))
                {
                    foreach (ConnectorEntity connector in face.ConnectorEntities)
                    {
                        logger.Info($"Creating extrusion for connector defined on line {connector.LineNumber} of the input file.");
                        try
                        {
                            // Throws KeyNotFoundException, which is caught below, when the module
                            // extrusion has no face of the connector's face type.
                            Extrusion? connectorExtrusion = GeometryUtil.CreateConnectorGeometry(familyDoc, connector, face.FaceType,
                                moduleFaces[face.FaceType]);
                            if (connectorExtrusion != null)
                            {
                                // If face was created by default left extruion, we can't obtain the origin here.
                                IDictionary<FaceType, PlanarFace> connectorFaces = FaceUtil.CreateGeometryFaceMap(
                                    GeometryElementUtil.GetGeometryElement(familyDoc, connectorExtrusion));
                                // When the connector extrusion has no face of this type the origin
                                // stays null and the connector is created later without an
                                // explicit origin.
                                connector.ConnectorOrigin = connectorFaces.ContainsKey(face.FaceType) ?
                                    connectorFaces[face.FaceType]?.Origin :
                                    null;

                            }
                            else
                                connector.ConnectorOrigin = moduleFaces[face.FaceType].Origin;
                        }
                        catch (Exception ex)
                        {
                            // A failing connector only shows a message; the remaining connectors
                            // and the module itself are still built.
                            MessageBox.Show(string.Format(Resource.GEOMETRY_ERROR_MESSAGE, connector.LineNumber, ex.Message),
                                Resource.ALVIFEN_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }

                logger.Info("Creating doors extrusions.");
                foreach (DoorEntity door in data.Doors.Where(x => x.ModuleID == module.ComponentID))
                {
                    logger.Info($"Creating extrusion for door {door.ComponentID}.");
                    try
                    {
                        // Add throws on a door that appears twice in the list, and the catch
                        // reports it like a geometry error.
                        doorGeometries.Add(door, GeometryUtil.CreateDoorGeometry(familyDoc, door,
                            moduleFaces[door.FaceType]));
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(string.Format(Resource.GEOMETRY_ERROR_MESSAGE, door.LineNumber, ex.Message),
                            Resource.ALVIFEN_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                logger.Info("Setting properties.");
                List<PropertyEntity> modulePropertiesEntity = data.Properties.Where(p => p.ModuleId == module.ComponentID).ToList();

                // The weight is added as a property of every module, beside the properties read
                // for it from the input.
                modulePropertiesEntity.Add(CreatePropertyForModule(module));
                PropertyHelper.SetIdentityParameters(familyDoc, modulePropertiesEntity);
                // Properties with ModuleId 0 belong to the base family, not to a module; the field
                // is overwritten per module with the same query, so it only matters once after the
                // loop.
                baseFamilyProperties = data.Properties.Where(p => p.ModuleId == 0);

                MaterialEntity? materialEntity = data.Materials.FirstOrDefault(m => m.ComponentID == module.ComponentID);

                if (materialEntity is not null)
                {
                    Material revitMaterial = MaterialUtils.CreateMaterial(materialEntity, familyDoc);
                    // Collects every extrusion in the family, so the module material is passed for
                    // the body, connectors and doors alike; door materials applied next can
                    // override it.
                    List<Extrusion> extrusions = new FilteredElementCollector(familyDoc).WhereElementIsNotElementType()
                        .OfType<Extrusion>().ToList();
                    logger.Info("Applying material to module and connectors.");
                    extrusions.ForEach(extr => MaterialUtils.ApplyMaterial(familyDoc, extr, revitMaterial, data, module));
                }

                logger.Info("Applying materials to doors.");
                // ToDictionary keys by extrusion, which is unique per door; doors without their
                // own material are dropped here.
                var doorMaterials = doorGeometries.ToDictionary(x => x.Value, x => data.Materials.FirstOrDefault(y => y.ComponentID == x.Key.ComponentID))
                    .Where(x => x.Value != null);
                foreach (KeyValuePair<Extrusion, MaterialEntity> extrusionMaterial in doorMaterials)
                {
                    Material revitMaterial = MaterialUtils.CreateMaterial(extrusionMaterial.Value, familyDoc);
                    MaterialUtils.ApplyMaterial(familyDoc, extrusionMaterial.Key, revitMaterial, data, module);
                }

                if (familyDoc is not null)
                {
                    // Saving closes the family document, so it must happen after all geometry,
                    // properties and materials are set.
                    documentsData.Add(new DocumentData(module.ComponentID, SaveAndCloseDocument(familyDoc)));
                }
            }
            return documentsData;
        }

        /// <summary>
        /// Add families to the document and create new instances with parameters
        /// </summary>
        /// <param name="familyDocuments">Path to loadable documents</param>
        /// <param name="data">Parsed data from the inputfile.</param>
        public void LoadFamilies(List<DocumentData> familyDocuments, AlvifenData data)
        {
            // The schema steps run in this order: the file path is written first, then instances,
            // connectors and parameters add ids, and only afterwards are the ids stored.
            familyDocuments.ThrowIfNull(nameof(familyDocuments));

            // Logic. We creating components. After that in order to be able to export them to other formats we link
            // created components to the parent to which it is also written in the input file. So we indirectly (objects of the same component with the same id)
            // establish links to the parent element.

            // We create a schema on an open document in order to be able to find parent elements
            // and subsequent exports to other formats. 
            AddFilePathToSchema(activeDocument, pathToInputFile);

            // Load types and instances
            CreateInstancesAndConnectors(familyDocuments, data);

            // loads association params
            LoadIdentityParameters(data);

            // delete all created temporary family documents
            DeleteDocuments(familyDocuments.Select(path => path.PathToFile));

            // Runs after the temporary files are deleted, since the schema holds element ids only,
            // not file paths.
            AddSchemaToFamilyDocument(activeDocument, pathToInputFile, elementsIdToSchema);
        }

        /// <summary>
        /// Creates new revit family document from the family template
        /// </summary>
        /// <returns>New family document</returns>
        private Document GetNewFamilyDocument()
        {
            Document familyDocument = null;

            // Get template directory
            string pathToFamilyTemplateDirectory = AlvifenDocumentHelper.GetTemplateDirectory(uIApplication);
            // The transaction is opened on the project document, not on the new family document it
            // creates.
            using (Transaction transaction = new Transaction(activeDocument, Resource.NEW_FAMILY_DOC_TRANSACTION_NAME))
            {
                transaction.Start();
                familyDocument = uIApplication.Application.NewFamilyDocument(pathToFamilyTemplateDirectory);
                transaction.Commit();
            }
            return familyDocument;
        }

        /// <summary>
        /// Saves revit document and closes it
        /// </summary>
        /// <param name="document"></param>
        private string SaveAndCloseDocument(Document document)
        {
            // A new Guid per call keeps file names unique when several modules are saved into the
            // same folder.
            string pathToFile = $"{temporaryDirectory}\\{TEMPORARY_FILE_NAME}{Guid.NewGuid()}{Constants.REVIT_DOCUMENT_EXTENSION}";
            document.SaveAs(pathToFile);
            AlvifenDocumentHelper.AddTemporaryDocument(pathToFile);
            // False discards changes on close; SaveAs has already written the file.
            document.Close(false);// Paramter is responsible for saving document when closing

            return pathToFile;
        }

        /// <summary>
        /// Remove temporary directories
        /// </summary>
        private void DeleteDocuments(IEnumerable<string> filesToDelete)
        {
            // The first failing delete stops the loop, so later files remain on disk; the error is
            // only logged.
            try
            {
                foreach (string path in filesToDelete)
                    File.Delete(path);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Create model and door connecotrs for document.
        /// </summary>
        /// <param name="familySymbol">Family symbol, which will have the connectors.</param>
        /// <param name="documentKey">Document model ID.</param>
        /// <param name="data">Data obtained as a result of csv files parsing.</param>
        private void CreateConnector(FamilySymbol familySymbol, int documentKey, AlvifenData data)
        {
            // Family symbol is a type.
            if (familySymbol.LogIfNull(nameof(familySymbol)))
                return;
            // Geometry is read from the type, which was loaded into the project document, so
            // connectors are created there.
            GeometryElement geometryElement = GeometryElementUtil.GetGeometryElement(familySymbol.Family.Document, familySymbol);
            // Create connectors only from this document faces.
            IEnumerable<FaceEntity> connectorFaces = data.Faces.Where(p => p.ModuleID == documentKey);
            foreach (FaceEntity face in connectorFaces)
            {
                foreach (ConnectorEntity connector in face.ConnectorEntities)
                {
                    ElementId? connectorId = null;
                    // One transaction per connector, so a failure in one does not roll back those
                    // already committed.
                    using (Transaction transaction = new Transaction(activeDocument, Resource.ADD_CONNECTOR_TRANSACTION_NAME))
                    {
                        transaction.Start();
                        connectorId = ConnectorUtil.CreateConnector(activeDocument, geometryElement,
                            face.FaceType, connector, connector.ConnectorOrigin);
                        transaction.Commit();
                    }
                    if (connectorId != null)
                        elementsIdToSchema?.Add(connectorId.GetIntegerValue());
                }
            }

        }

        /// <summary>
        /// Loads family documents as families and creates equals type and instance.
        /// </summary>
        /// <param name="familyDocuments">Revit family documents paths to temporary directory</param>
        /// <param name="data">Parsed data from the inputfile.</param>
        private void CreateInstancesAndConnectors(IEnumerable<DocumentData> familyDocuments, AlvifenData data)
        {
            Family family;
            foreach (DocumentData document in familyDocuments)
            {
                // Declared per document, so a document whose load fails gets no connectors instead
                // of the previous module's symbol.
                FamilySymbol symbol = null;
                using (Transaction transaction = new Transaction(activeDocument, Resource.LOAD_FAMILY_DOCUMENT_TRANSACTION_NAME))
                {
                    transaction.Start();
                    // LoadFamily returns false, for example, when an equal family is already
                    // loaded, and then nothing is placed.
                    if (activeDocument.LoadFamily(document.PathToFile, out family))
                    {
                        elementsIdToSchema.Add(family.Id.GetIntegerValue());
                        ISet<ElementId> typeIds = family.GetFamilySymbolIds();

                        if (typeIds.Count != 0)
                        {
                            // Every instance is placed at the project origin.
                            XYZ point = XYZ.Zero;
                            foreach (ElementId typeId in typeIds)
                            {
                                symbol = family.Document.GetElement(typeId) as FamilySymbol;

                                if (!symbol.IsActive)
                                    symbol.Activate();

                                FamilyInstance instance = activeDocument.FamilyCreate.NewFamilyInstance(point, symbol, StructuralType.NonStructural);
                                // Add throws when a family has more than one type, because all
                                // types share the module id key.
                                familyInstances.Add(document.InstanceId, instance);
                                elementsIdToSchema.Add(instance.Id.GetIntegerValue());
                            }
                        }
                    }
                    transaction.Commit();
                }

                // Called outside the load transaction because CreateConnector opens its own
                // transactions.
                CreateConnector(symbol, document.InstanceId, data);
            }
        }

        /// <summary>
        /// Loads identity parameters in revit. This is not common parameters.
        /// </summary>
        private void LoadIdentityParameters(AlvifenData data)
        {
            activeDocument.ThrowIfNull();
            // Base properties are applied once to the project, not to each family.
            if (baseFamilyProperties != null && baseFamilyProperties.Any())
            {
                // Adds shared property
                IEnumerable<int> baseFamilyPropertyIds =
                    PropertyHelper.SetIdentityParameters(activeDocument, baseFamilyProperties);

                elementsIdToSchema.AddRange(baseFamilyPropertyIds);
            }

            foreach (PropertyEntity propertyEntity in data.Properties)
            {
                // Only properties flagged LinkToFamily are associated with a placed family type.
                if (propertyEntity.LinkToFamily)
                {
                    // With no match FirstOrDefault yields a default pair whose Value is null, so
                    // the association is skipped.
                    KeyValuePair<int, FamilyInstance> family = familyInstances.FirstOrDefault(family => family.Key == propertyEntity.ModuleId);
                    PropertyHelper.SetIdentityParameters(activeDocument, new List<PropertyEntity> { propertyEntity });
                    if (family.Value is not null)
                    {
                        PropertyHelper.SetAssociateParameter(activeDocument, propertyEntity.Description, family.Value.Symbol);
                    }
                }
            }
        }

        /// <summary>
        /// Updates family document schema
        /// </summary>
        /// <param name="document">Document to which save schema.</param>
        /// <param name="pathToInputFile">Save path</param>
        /// <param name="elementsIdToSchema">Elements id</param>
        private void AddSchemaToFamilyDocument(Document document, string pathToInputFile, IList<int> elementsIdToSchema)
        {
            using (Transaction transaction = new Transaction(document, Resource.UPDATE_SCHEMA_TRANSACTION_NAME))
            {
                transaction.Start();
                // OwnerFamily belongs to a family document, so this relies on the active document
                // being one.
                SchemaHelper.UpdateFamilyEntity(document.OwnerFamily, pathToInputFile, elementsIdToSchema);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Sets schema to the family document with file path.
        /// </summary>
        /// <param name="document">Document to which set schema.</param>
        /// <param name="pathToInputFile">Save path</param>
        private void AddFilePathToSchema(Document document, string pathToInputFile)
        {
            using (Transaction transaction = new Transaction(document, Resource.SET_SCHEMA_TRANSACTION_NAME))
            {
                transaction.Start();
                SchemaHelper.SetFamilyEntity(document.OwnerFamily, pathToInputFile);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Create property entity for module.
        /// </summary>
        private PropertyEntity CreatePropertyForModule(ModuleEntity module)
        {
            // For some reason the parameter must be created with these keys
            return new PropertyEntity(module.ComponentID, Constants.MODULE_DATA_GROUP_PROPERTY_DEFAULT,
                Resource.WEIGHT_PROPERTY_DESCRIPTION, module.Weight.ToString(),
                Constants.MODULE_UNIT_KILLOGRAMS_MASS_PROPERTY_DEFAULT,
                false, Constants.MODULE_WEIGHT_PARAMETER_TYPE_PROPERTY_DEFAULT,
                module.LineNumber);
        }
    }
}
