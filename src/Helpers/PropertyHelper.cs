/*
 * Writes property entities into a Revit family document as type-level family parameters, and links
 * a nested symbol's parameter to a family parameter. For each entity, SetIdentityParameters finds
 * the family parameter named by the entity's Description, or creates it through AddParameter,
 * which resolves group and spec via ParametersHelper. It then writes the entity's text value into
 * every family type through SetParameter, which converts the text according to the parameter's
 * storage type. SetAssociateParameter opens its own transaction to link a same-named FamilySymbol
 * parameter.
 */
using CaltaRia.Entities;
using CaltaRia.Exceptions;
using CaltaRia.Properties;
using System.Collections.Generic;
using System.Linq;
using CaltaRia.Extensions;
using Autodesk.Revit.DB;

namespace CaltaRia.Helpers
{
    static class PropertyHelper
    {
        /// <summary>
        /// Set the <see cref="Property"/> in the elements of the <see cref="FamilyManager.Types"/> in a <see cref="Document"/>.
        /// </summary>
        /// <param name="familyDocument"><see cref="Document"/> family that must exist inside it the Identity Parameter.</param>
        /// <param name="propertyEntities"><see cref="PropertyEntity"/> to be set in the Identity Parameter.</param>
        /// <returns><see cref="IEnumerable{T}"/> of the ID parameters <see cref="FamilyParameter"/>, <see cref="int"/> is the Id.</returns>
        public static IEnumerable<int> SetIdentityParameters(Document familyDocument, IEnumerable<PropertyEntity> propertyEntities)
        {
            ValidationExtensions.ThrowIfNull(familyDocument, nameof(familyDocument));
            ValidationExtensions.ThrowIfNull(propertyEntities, nameof(propertyEntities));

            // FamilyManager applies only to family documents, so project documents are rejected
            // before any transaction starts.
            if (!familyDocument.IsFamilyDocument)
            {
                throw new System.ArgumentException(Resource.INPUT_DOCUMENT_IN_NOT_FAMILY_MESSAGE);
            }

            var parametersIds = new List<int>();

            foreach (var property in propertyEntities)
            {
                // Each property gets its own transaction, so properties handled before a failing
                // one stay committed. If AddParameter throws, the using disposes the started,
                // uncommitted transaction and rolls back only the current property.
                using var transaction = new Transaction(familyDocument, Resource.SET_IDENTITY_PARAMETER_TRANSACTION_NAME);

                transaction.Start();

                // An existing parameter with this name is reused as is, so the group and type
                // codes are validated only when a parameter has to be created.
                var parameter = familyDocument.FamilyManager.get_Parameter(property.Description);

                if (parameter == null)
                {
                    parameter = AddParameter(property, familyDocument);
                }

                // Values are stored per family type, so a family with no types gets one first;
                // otherwise the loop below would run zero times and the value would not be stored.
                if (familyDocument.FamilyManager.Types.Size == 0)
                {
                    familyDocument.FamilyManager.NewType("Alvifen Extrusion");
                }

                foreach (FamilyType type in familyDocument.FamilyManager.Types)
                {
                    // FamilyManager.Set writes to the current type, so each type is made current
                    // before the value is set; every type ends up with the same value.
                    familyDocument.FamilyManager.CurrentType = type;
                    SetParameter(familyDocument, parameter, property.Value, property.UnitsMeasurement);
                }

                // The id is read before Dispose below; the parameter object is not touched
                // afterwards.
                parametersIds.Add(parameter.Id.GetIntegerValue());

                parameter.Dispose();

                transaction.Commit();
            }

            return parametersIds;
        }

        private static FamilyParameter AddParameter(PropertyEntity property, Document familyDocument)
        {
            // The group code is checked before the type code. Either failure throws
            // InvalidParameterException carrying the entity's line number, before anything is
            // added.
            if (!ParametersHelper.TryGetParameterGroup(property.Group, out var group))
            {
                throw new InvalidParameterException(Resource.GROUP_PARAMETER_INVALID_MESSAGE, property.LineNumber);
            }

            if (!ParametersHelper.TryGetParameterType(property.ParameterType, out var type))
            {
                throw new InvalidParameterException(Resource.PARAMETER_TYPE_INVALID_MESSAGE, property.LineNumber);
            }

            return familyDocument.FamilyManager.AddParameter(property.Description, group, type, isInstance: false);
        }

        /// <summary>
        /// Set the <see cref="FamilyParameter"/> value inside the given <see cref="Document"/>.
        /// </summary>
        /// <param name="familyDocument"><see cref="Document"/> to see the <paramref name="familyParameter"/>.</param>
        /// <param name="familyParameter"><see cref="FamilyParameter"/>, param.</param>
        /// <param name="value"><see cref="string"/> value for the param.</param>
        public static void SetParameter(Document familyDocument, FamilyParameter familyParameter, string value, int unitMeasurement)
        {
            switch (familyParameter.StorageType)
            {
                case StorageType.Double:
                    // Text that does not parse, such as "abc" or an empty string, leaves 0 and
                    // that 0 is still written; parsing follows the current culture.
                    double.TryParse(value, out var doubleValue);

                    // Only doubles are unit-converted using the entity's unit code; integers and
                    // strings are stored as given.
                    doubleValue = UnitsHelper.ConvertToInternal(doubleValue, unitMeasurement);

                    familyDocument.FamilyManager.Set(familyParameter, doubleValue);
                    break;
                case StorageType.Integer:
                    int.TryParse(value, out var intValue);

                    familyDocument.FamilyManager.Set(familyParameter, intValue);
                    break;
                case StorageType.String:
                    familyDocument.FamilyManager.Set(familyParameter, value);
                    break;
                // Other storage types, such as element ids, are left unchanged.
                default:
                    break;
            }
        }

        /// <summary>
        /// Requires a family parameter and a parameter of familySymbol that both match
        /// parameterName, compared case-insensitively with the first match winning, and requires
        /// that CanElementParameterBeAssociated accepts the pair. If any of these is missing, the
        /// method returns without changing anything.
        /// </summary>
        public static void SetAssociateParameter(Document document, string parameterName, FamilySymbol familySymbol)
        {
            FamilyParameterSet familyParameterSet = document.FamilyManager.Parameters;

            FamilyParameter familyParameter = null;
            foreach (FamilyParameter item in familyParameterSet)
            {
                if (item.Definition.Name.Equals(parameterName, System.StringComparison.OrdinalIgnoreCase))
                {
                    familyParameter = item;

                    break;
                }
            }

            var orderedParameters = familySymbol.GetOrderedParameters();
            Parameter parameter = orderedParameters.FirstOrDefault(param => param.Definition.Name.Equals(parameterName, System.StringComparison.OrdinalIgnoreCase));

            if ((familyParameter != null) && (parameter != null))
            {
                if (document.FamilyManager.CanElementParameterBeAssociated(parameter))
                {
                    using var transaction = new Transaction(document, Resource.ASSOSIATE_ELEMENT_PARAMETER);

                    transaction.Start();

                    document.FamilyManager.AssociateElementParameterToFamilyParameter(parameter, familyParameter);

                    transaction.Commit();
                }
            }
        }
    }
}
