using System.Collections.Generic;
using CaltaRia.Enumeration;

namespace CaltaRia.Entities
{
    /// <summary>
    /// One row per connector: each face holds the single connector parsed from its own row.
    /// </summary>
    internal class FaceEntity : ICSVEntity
    {
        private readonly List<ConnectorEntity> connectorEntities = new List<ConnectorEntity>();

        /// <summary>
        /// Initializes a new instance of the <see cref="FaceEntity"/> class.
        /// </summary>
        /// <param name="arrData">The array of face data.</param>
        /// <param name="moduleId">The module ID.</param>
        /// <param name="rowNumber">The row number.</param>
        /// <exception cref="System.FormatException">Thrown when the face type is invalid.</exception>
        public FaceEntity(string[] arrData, int moduleId, int rowNumber)
        {
            // Field 4 is the face type; the same row is then parsed again as a connector.
            if(int.TryParse(arrData[4], out var faceType) && typeof(FaceType).IsEnumDefined(faceType))
            {
                FaceType = (FaceType)faceType;
            }
            else
            {
                throw new System.FormatException(Properties.Resource.FILE_FACE_ID_INCORRECT_VALUE_ERROR_MESSAGE);
            }
            LineNumber = rowNumber;
            ModuleID = moduleId;
            ConnectorEntities.Add(new ConnectorEntity(arrData, rowNumber));
        }

        /// <summary>
        /// Gets the face type.
        /// </summary>
        public FaceType FaceType { get; }

        /// <summary>
        /// Gets the module ID.
        /// </summary>
        public int ModuleID { get; }
        /// <summary>
        /// Gets the connector entities associated with this face.
        /// </summary>
        public List<ConnectorEntity> ConnectorEntities => connectorEntities;
        /// <summary>
        /// Gets the row number associated with this face.
        /// </summary>
        public int LineNumber { get; }
    }
}
