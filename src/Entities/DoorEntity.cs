using CaltaRia.Enumeration;
using CaltaRia.Extensions;
using CaltaRia.Helpers;

namespace CaltaRia.Entities
{
    /// <summary>
    /// Represents a door entity.
    /// </summary>
    internal sealed class DoorEntity : IReferenceableEntity, ICSVEntity
    {
        /// <summary>
        /// Gets the ID of the component.
        /// </summary>
        public int ComponentID { get; }

        /// <summary>
        /// Gets the ID of the module to which the door belongs.
        /// </summary>
        public int ModuleID { get; }

        /// <summary>
        /// Gets the type of the face where the door is positioned.
        /// </summary>
        public FaceType FaceType { get; }

        /// <summary>
        /// Gets the dimension along the X-axis.
        /// </summary>
        public double DimX { get; }

        /// <summary>
        /// Gets the dimension along the Y-axis.
        /// </summary>
        public double DimY { get; }

        /// <summary>
        /// Gets the position along the X-axis.
        /// </summary>
        public double PosX { get; }

        /// <summary>
        /// Gets the position along the Y-axis.
        /// </summary>
        public double PosY { get; }

        /// <summary>
        /// Gets the direction in which the door opens.
        /// </summary>
        public OpenDirections OpenDirection { get; } = OpenDirections.Out;

        /// <summary>
        /// Gets the location of the door handle.
        /// </summary>
        public HandleLocations HandleLocation { get; } = HandleLocations.Left;

        /// <summary>
        /// Gets the opening angle of the door in radians.
        /// </summary>
        public double OpeningAngle { get; } = 0;

        /// <summary>
        /// Gets the line number of the door definition in the source file.
        /// </summary>
        public int LineNumber { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DoorEntity"/> class.
        /// </summary>
        /// <param name="arrData">The array of door data.</param>
        /// <param name="rowNumber">The line number in the source file.</param>
        public DoorEntity(string[] arrData, int rowNumber)
        {
            // Fields 0 to 6 are required; fields 7 to 9 are read only when exactly ten fields are
            // present.
            arrData.ThrowIfNull(nameof(arrData));

            try
            {
                ModuleID = int.Parse(arrData[0]);
                ComponentID = int.Parse(arrData[1]);
                DimX = UnitsHelper.ConvertToInternal(double.Parse(arrData[3]));
                DimY = UnitsHelper.ConvertToInternal(double.Parse(arrData[4]));
                PosX = UnitsHelper.ConvertToInternal(double.Parse(arrData[5]));
                PosY = UnitsHelper.ConvertToInternal(double.Parse(arrData[6]));
                LineNumber = rowNumber;
            }
            catch (System.FormatException exception)
            {
                throw new System.FormatException(Properties.Resource.FILE_PARAMETER_FORMAT_ERROR_MESSAGE, exception);
            }
            catch (System.OverflowException exception)
            {
                throw new System.FormatException(Properties.Resource.FILE_PARAMETER_FORMAT_ERROR_MESSAGE, exception);
            }

            // Checked after the try, so a bad face type gives the face-id message, not the generic
            // format one.
            if (int.TryParse(arrData[2], out var faceType) && typeof(FaceType).IsEnumDefined(faceType))
            {
                FaceType = (FaceType)faceType;
            }
            else
            {
                throw new System.FormatException(Properties.Resource.FILE_FACE_ID_INCORRECT_VALUE_ERROR_MESSAGE);
            }

            // Any field count other than ten keeps the defaults: opens out, handle left, angle
            // zero.
            if (arrData.Length != 10) return;

            // Case-insensitive parse; an unknown name gives the same format error as an undefined
            // value.
            object isCorrectOpenDirection, isCorrectHandleLocation;
            try
            {
                isCorrectOpenDirection = System.Enum.Parse(typeof(OpenDirections), arrData[7], true);
                isCorrectHandleLocation = System.Enum.Parse(typeof(HandleLocations), arrData[8], true);
            }
            catch (System.ArgumentException exception)
            {
                throw new System.FormatException(Properties.Resource.FILE_DOOR_PROPERTIES_INCORRECT_VALUE_ERROR_MESSAGE, exception);
            }

            if (typeof(OpenDirections).IsEnumDefined(isCorrectOpenDirection) &&
                typeof(HandleLocations).IsEnumDefined(isCorrectHandleLocation))
            {
                OpenDirection = (OpenDirections)isCorrectOpenDirection;
                HandleLocation = (HandleLocations)isCorrectHandleLocation;
            }
            else
            {
                throw new System.FormatException(Properties.Resource.FILE_DOOR_PROPERTIES_INCORRECT_VALUE_ERROR_MESSAGE);
            }

            // The file gives degrees; stored in radians, so 90 becomes about 1.5708.
            OpeningAngle = double.Parse(arrData[9]).ConvertDegreesToRadians();
        }
    }
}
