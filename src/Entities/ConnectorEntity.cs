using System;
using System.Reflection;
using CaltaRia.Enumeration;
using CaltaRia.Helpers;
using Autodesk.Revit.DB;

namespace CaltaRia.Entities
{
    /// <summary>
    /// Represents a connector entity.
    /// </summary>
    internal class ConnectorEntity : ICSVEntity
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectorEntity"/> class.
        /// </summary>
        /// <param name="arrData">The array of connector data.</param>
        /// <param name="rowNumber">The row number.</param>
        public ConnectorEntity(string[] arrData, int rowNumber)
        {
            // Field layout after the register code: module, type, pressure drop, shape, face type,
            // then sizes, positions and flow.
            try
            {
                ModuleId = int.Parse(arrData[0]);
                var connectorType = int.Parse(arrData[1]);
                // Enum.Parse accepts a name or a number, so the IsEnumDefined check below is what
                // rejects numbers outside the enum.
                var connectorShape = Enum.Parse(typeof(ConnectorShape), arrData[3]);
                var isCorrectType = typeof(ConnectorType).IsEnumDefined(connectorType);
                var isCorrectShape = typeof(ConnectorShape).IsEnumDefined(connectorShape);
                if (isCorrectType && isCorrectShape)
                {
                    Type = (ConnectorType)connectorType;
                    Shape = (ConnectorShape)connectorShape;
                }
                else
                {
                    throw new FormatException(Properties.Resource.FILE_FACE_ID_INCORRECT_VALUE_ERROR_MESSAGE);
                }

                // Pressure converts from pascals; the other sizes use the helper's default unit.
                PressureDrop = UnitsHelper.ConvertToInternal(double.Parse(arrData[2]), UnitTypeId.Pascals);
                DimX = UnitsHelper.ConvertToInternal(double.Parse(arrData[5]));
                DimY = UnitsHelper.ConvertToInternal(double.Parse(arrData[6]));
                PosX = UnitsHelper.ConvertToInternal(double.Parse(arrData[7]));
                PosY = UnitsHelper.ConvertToInternal(double.Parse(arrData[8]));
                Length = UnitsHelper.ConvertToInternal(double.Parse(arrData[9]));
                Description = arrData[10];
                FlowConfiguration = int.Parse(arrData[11]);
                Direction = int.Parse(arrData[12]);
                SystemClassification = int.Parse(arrData[13]);
                // A fresh id per parsed row, so the same file parsed twice yields different ids.
                ConnectorId = Guid.NewGuid();
                // Flow is stored as read, with no unit conversion.
                Flow = double.Parse(arrData[14]);
                LineNumber = rowNumber;
            }
            catch (FormatException exception)
            {
                var source = exception.Source;

                var assemblyName = Assembly.GetExecutingAssembly().GetName().Name;
                // A FormatException raised by this assembly already carries a specific message and
                // is rethrown unchanged; ones from the parse calls are wrapped.
                if (string.Equals(source, assemblyName)) throw;

                throw new FormatException(Properties.Resource.FILE_PARAMETER_FORMAT_ERROR_MESSAGE, exception);
            }
            catch (Exception exception) when (exception is OverflowException or ArgumentException)
            {
                // Numbers out of range and unknown shape names are reported as the same format
                // error as bad text.
                throw new FormatException(Properties.Resource.FILE_PARAMETER_FORMAT_ERROR_MESSAGE, exception);
            }
        }

        /// <summary>
        /// Gets or sets the XYZ coordinates of the connector's origin.
        /// </summary>
        public XYZ ConnectorOrigin { get; set; }

        /// <summary>
        /// Gets the module ID associated with the connector.
        /// </summary>
        public int ModuleId { get; }

        /// <summary>
        /// Gets the type of the connector.
        /// </summary>
        public ConnectorType Type { get; }

        /// <summary>
        /// Gets the pressure drop across the connector.
        /// </summary>
        public double PressureDrop { get; }

        /// <summary>
        /// Gets the shape of the connector.
        /// </summary>
        public ConnectorShape Shape { get; }

        /// <summary>
        /// Gets the X-dimension of the connector.
        /// </summary>
        public double DimX { get; }

        /// <summary>
        /// Gets the Y-dimension of the connector.
        /// </summary>
        public double DimY { get; }

        /// <summary>
        /// Gets the X-position of the connector.
        /// </summary>
        public double PosX { get; }

        /// <summary>
        /// Gets the Y-position of the connector.
        /// </summary>
        public double PosY { get; }

        /// <summary>
        /// Gets the length of the connector.
        /// </summary>
        public double Length { get; }

        /// <summary>
        /// Gets the description of the connector.
        /// </summary>
        public string Description { get; }

        /// <summary>
        /// Gets the flow configuration of the connector.
        /// </summary>
        public int FlowConfiguration { get; }

        /// <summary>
        /// Gets the direction of the connector.
        /// </summary>
        public int Direction { get; }

        /// <summary>
        /// Gets the system classification of the connector.
        /// </summary>
        public int SystemClassification { get; }

        /// <summary>
        /// Gets the unique identifier of the connector.
        /// </summary>
        public Guid ConnectorId { get; }

        /// <summary>
        /// Gets the flow rate of the connector.
        /// </summary>
        public double Flow { get; }

        /// <summary>
        /// Gets the line number in the source file where the connector is defined.
        /// </summary>
        public int LineNumber { get; }
    }
}
