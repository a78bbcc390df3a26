using System.Collections.Generic;

namespace CaltaRia.Entities
{
    /// <summary>
    /// Represents a base entity class with basic properties.
    /// </summary>
    internal class BaseEntity
    {
        /// <summary>
        /// Each instance owns its own lists; the getters expose them for in-place edits.
        /// </summary>
        private readonly List<FaceEntity> faces = new List<FaceEntity>();
        private readonly List<PropertyEntity> properties = new List<PropertyEntity>();

        /// <summary>
        /// Gets or sets the ID of the entity.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the module associated with the entity.
        /// </summary>
        public ModuleEntity Module { get; set; }

        /// <summary>
        /// Gets the collection of faces associated with the entity.
        /// </summary>
        public List<FaceEntity> Faces => faces;

        /// <summary>
        /// Gets the collection of properties associated with the entity.
        /// </summary>
        public List<PropertyEntity> Properties => properties;
    }
}
