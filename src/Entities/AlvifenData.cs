/*
 * Turns the lines of a semicolon-separated file into five typed lists, choosing the list by the
 * integer in the first field. Each line's remaining fields go to that entity's constructor with
 * the line's 1-based number, which the entities keep for error reports. A line too short for its
 * fields becomes a MissingRequiredParameterException naming the line, while other exceptions from
 * the entity constructors pass through unchanged. Entities joins all the lists for checks across
 * every entity type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CaltaRia.Enumeration;
using CaltaRia.Exceptions;
using CaltaRia.Extensions;
using NLog;

namespace CaltaRia.Entities
{
    /// <summary>
    /// Represents data for Alvifen elements.
    /// </summary>
    internal class AlvifenData : CSVData
    {
        #region Private Fields

        /// <summary>
        /// Filled only by the constructor. The public properties return these same list instances,
        /// so callers see and share any change.
        /// </summary>
        private readonly List<FaceEntity> faces = new List<FaceEntity>();
        private readonly List<PropertyEntity> properties = new List<PropertyEntity>();
        private readonly List<ModuleEntity> modules = new List<ModuleEntity>();
        private readonly List<MaterialEntity> materials = new List<MaterialEntity>();
        private readonly List<DoorEntity> doors = new List<DoorEntity>();
        private Logger logger = LogManager.GetCurrentClassLogger();
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="AlvifenData"/> class.
        /// </summary>
        /// <param name="arrData">The array of string data.</param>
        public AlvifenData(string[] arrData)
        {
            arrData.ThrowIfNull(nameof(arrData));
            var lineCount = 0;

            try
            {
                foreach (var line in arrData)
                {
                    lineCount++;

                    if (string.IsNullOrEmpty(line)) continue;

                    // Split by ";"
                    var splitLine = line.Split(';');

                    // A non-numeric register becomes 0. A register that matches no case is skipped
                    // without error.
                    int.TryParse(splitLine[0], out var entityRegister);
                    // Read on every line, so a line with a single field throws here and is
                    // reported as missing a parameter. Only the connector case uses this value.
                    int.TryParse(splitLine[1], out var moduleId);

                    // Drops the register, so each constructor sees the ID at index 0. For example,
                    // "3;7;…" becomes ["7", …].
                    splitLine = splitLine.Skip(1).ToArray();

                    switch ((EntityType)entityRegister)
                    {
                        case EntityType.Module:
                            modules.Add(new ModuleEntity(splitLine, lineCount));
                            break;
                        case EntityType.Connector:
                            // A connector line becomes a FaceEntity, which builds its
                            // ConnectorEntity from the same fields.
                            faces.Add(new FaceEntity(splitLine, moduleId, lineCount));
                            break;
                        case EntityType.Property:
                            properties.Add(new PropertyEntity(splitLine, lineCount));
                            break;
                        case EntityType.Material:
                            materials.Add(new MaterialEntity(splitLine, lineCount));
                            break;
                        case EntityType.Door:
                            doors.Add(new DoorEntity(splitLine, lineCount));
                            break;
                    }
                }
            }
            catch (IndexOutOfRangeException e)
            {
                logger.Error(e);
                // lineCount still holds the line that failed.
                throw new MissingRequiredParameterException(CaltaRia.Properties.Resource.MISSING_REQUIRED_PARAMETER_MESSAGE, lineCount, e);
            }
        }

        #region Public Properties

        /// <summary>
        /// Gets the list of modules.
        /// </summary>
        public List<ModuleEntity> Modules => modules;

        /// <summary>
        /// Gets the list of faces.
        /// </summary>
        public List<FaceEntity> Faces => faces;

        /// <summary>
        /// Gets the list of properties.
        /// </summary>
        public List<PropertyEntity> Properties => properties;

        /// <summary>
        /// Gets the list of materials.
        /// </summary>
        public List<MaterialEntity> Materials => materials;

        /// <summary>
        /// Gets the list of doors.
        /// </summary>
        public List<DoorEntity> Doors => doors;

        /// <summary>
        /// Gets an enumerable collection of all entities.
        /// </summary>
        public IEnumerable<ICSVEntity> Entities => new List<ICSVEntity>()
            .Concat(faces)
            .Concat(properties)
            .Concat(modules)
            .Concat(materials)
            .Concat(doors);

        #endregion
    }
}
