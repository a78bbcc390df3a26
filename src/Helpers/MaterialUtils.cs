/*
 * Finds or creates named materials in a Revit document and paints them onto form faces. A name
 * joins the document title, a fixed prefix and either a component ID or a spacing suffix, and an
 * existing material of exactly that name is reused as is. A new material is duplicated from an
 * existing one that has an appearance asset, given its own copy of that asset, then recoloured
 * inside the same transaction. Creation and painting failures are logged and shown in a message
 * box rather than thrown.
 */
using System;
using System.Linq;
using CaltaRia.Entities;
using CaltaRia.Extensions;
using CaltaRia.Properties;
using Autodesk.Revit.DB;
using NLog;

namespace CaltaRia.Helpers
{
    internal static class MaterialUtils
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private const string DEFAULT_MATERIAL_NAME = "Alvifen_Material";
        /// <summary>
        /// Asset properties edited on the copied appearance; if an asset lacks one, that setting is
        /// skipped.
        /// </summary>
        private const string GENERIC_DIFFUSE_PROPERTY_NAME = "generic_diffuse";
        private const string GENERIC_TRANSPARENCY_PROPERTY_NAME = "generic_transparency";
        private const byte DEFAULT_SPACING_MATERIAL_R = 245;
        private const byte DEFAULT_SPACING_MATERIAL_G = 245;
        private const byte DEFAULT_SPACING_MATERIAL_B = 245;
        private const double DEFAULT_SPACING_MATERIAL_ALPHA = 0.8;

        internal static Material GetDoorSpacingMaterial(Document doc)
        {
            doc.ThrowIfNull(nameof(doc));

            // All door spacings in a document with the same title share this one material.
            Material material = CreateMaterial(doc, $"{doc.Title}_{DEFAULT_MATERIAL_NAME}_Spacing", DEFAULT_SPACING_MATERIAL_R, DEFAULT_SPACING_MATERIAL_G, DEFAULT_SPACING_MATERIAL_B, DEFAULT_SPACING_MATERIAL_ALPHA);
            return material;
        }

        internal static Material CreateMaterial(MaterialEntity entity, Document document)
        {
            entity.ThrowIfNull(nameof(entity));
            document.ThrowIfNull(nameof(document));

            // A later entity with the same ComponentID gets the existing material and its colour,
            // not its own Red, Green, Blue and Transparency.
            string materialName = $"{document.Title}_{DEFAULT_MATERIAL_NAME}_{entity.ComponentID}";
            Material material = CreateMaterial(document, materialName, entity.Red, entity.Green, entity.Blue, entity.Transparency);
            return material;
        }

        /// <summary>
        /// Try to get a material otherwise create a new one.
        /// </summary>
        private static Material? CreateMaterial(Document document, string materialName, byte red, byte green, byte blue, double alpha)
        {
            // The transaction lives inside the try, so on any exception it is rolled back on
            // disposal before the catch logs, shows the message and returns null.
            try
            {
                // Try to get the material
                Material? material = new FilteredElementCollector(document).WhereElementIsNotElementType()
                                              .OfType<Material>()
                                              .FirstOrDefault(m => m.Name == materialName);

                // Material was found
                if (material != null)
                {
                    return material;
                }

                // Material not found, create new one.
                using Transaction tx = new Transaction(document, Resource.CREATE_NEW_MATERIAL_TRANSACTION_NAME);
                tx.Start();

                // Get any material to duplicate, this prevents the message "Do you want to make a new material independent"
                Material? defaultMaterial = new FilteredElementCollector(document).WhereElementIsNotElementType()
                                                     .OfType<Material>()
                                                     .FirstOrDefault(m => m.AppearanceAssetId != ElementId.InvalidElementId);
                // The copy starts with the source's AppearanceAssetId, so it gets a duplicated
                // asset next; otherwise recolouring would also change the source material.
                material = defaultMaterial.Duplicate(materialName);
                // Returning here leaves tx uncommitted, so disposal rolls it back.
                if (material == null)
                    return null;

                AppearanceAssetElement? materialAppearanceAsset = document.GetElement(material.AppearanceAssetId) as AppearanceAssetElement;
                material.AppearanceAssetId = materialAppearanceAsset.Duplicate($"{materialName}Asset").Id;

                var color = new Color(red, green, blue);
                // Runs inside tx, which the AppearanceAssetEditScope in
                // SetDiffuseColorAndTransparency needs.
                SetDiffuseColorAndTransparency(material, color, alpha);

                tx.Commit();
                return material;
            }
            catch (Exception exception)
            {
                logger.Error(exception);

                System.Windows.Forms.MessageBox.Show(exception.Message, Resource.ALVIFEN_ERROR, System.Windows.Forms.MessageBoxButtons.OK,
                                              System.Windows.Forms.MessageBoxIcon.Error);
            }

            return null;
        }

        /// <summary>
        /// Apply material to form
        /// </summary>
        internal static void ApplyMaterial(Document document, GenericForm form, Material material, AlvifenData? data, ModuleEntity? module)
        {
            // LogIfNull returns true for null, so a missing form or material is only logged.
            if (form.LogIfNull(nameof(form)) || material.LogIfNull(nameof(material)))
                return;

            try
            {
                using Transaction tx = new Transaction(document, Resource.APPLY_MATERIAL_TRANSACTION_NAME);
                tx.Start();

                var geometryElement = GeometryElementUtil.GetGeometryElement(document, form);
                foreach (Solid solid in geometryElement.OfType<Solid>())
                {
                    // Pairs each connector with its face record, for faces whose ModuleID equals
                    // the module's ComponentID; null data gives null.
                    var faceConnectors = data?.Faces
                        .Where(p => p.ModuleID == module?.ComponentID)
                        .SelectMany(x => x.ConnectorEntities.Select(conn => new
                        {
                            FaceData = x,
                            ConnectorEntity = conn
                        }));

                    var allFaces = solid.Faces.GetEnumerator().SaveRest<Face>();
                    // Each connector picks one planar face of this solid through FaceUtil.GetFace,
                    // and those faces are left unpainted.
                    var modelFaces = faceConnectors?.Select(x =>
                                                    FaceUtil.GetFace(x.FaceData.FaceType, allFaces.OfType<PlanarFace>(), x.ConnectorEntity.ConnectorOrigin));
                    if (modelFaces == null)
                        modelFaces = Enumerable.Empty<PlanarFace>();


                    // With no data, nothing is excluded and every face of the solid is painted.
                    var remainingFaces = allFaces.Except(modelFaces);
                    // Material for all the remaining faces (Walls)
                    remainingFaces.ToList().ForEach(x => document.Paint(form.Id, x, material.Id));
                }

                tx.Commit();
            }
            catch (Exception exception)
            {
                // On failure the paint transaction has already rolled back, so the form keeps no
                // new paint.
                logger.Error(exception);

                System.Windows.Forms.MessageBox.Show(exception.Message, Resource.ALVIFEN_ERROR, System.Windows.Forms.MessageBoxButtons.OK,
                                              System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Set diffuse color and transparency
        /// </summary>
        private static void SetDiffuseColorAndTransparency(Material material, Color color, double transparency)
        {
            ElementId materialAppearanceAssetId = material.AppearanceAssetId;

            AppearanceAssetElement assetElem = material.Document.GetElement(materialAppearanceAssetId) as AppearanceAssetElement;
            if (assetElem.LogIfNull(nameof(assetElem)))
                return;

            // The appearance asset is read only, you need to make a copy of it in a transaction.
            using (Autodesk.Revit.DB.Visual.AppearanceAssetEditScope editScope = new (assetElem.Document))
            {
                Autodesk.Revit.DB.Visual.Asset editableAsset = editScope.Start(assetElem.Id);

                // Diffuse color
                Autodesk.Revit.DB.Visual.AssetPropertyDoubleArray4d diffuseColor = editableAsset.FindByName(GENERIC_DIFFUSE_PROPERTY_NAME) as Autodesk.Revit.DB.Visual.AssetPropertyDoubleArray4d;
                diffuseColor?.SetValueAsColor(color);

                // Set transparency
                Autodesk.Revit.DB.Visual.AssetPropertyDouble transparencyAssetProperty = editableAsset.FindByName(GENERIC_TRANSPARENCY_PROPERTY_NAME) as Autodesk.Revit.DB.Visual.AssetPropertyDouble;
                if (transparencyAssetProperty != null)
                {
                    // The value is written unchanged, so the spacing material gets transparency
                    // 0.8.
                    transparencyAssetProperty.Value = transparency;
                }

                editScope.Commit(true);
            }
        }
    }
}
