/*
 * Adds a pipe or duct connector element to a family document on a planar face of given geometry,
 * choosing the face by direction and origin through FaceUtil. CreateConnector finds the face and
 * dispatches on the connector type. CreatePipeConnector or CreateDuctConnector then turns the
 * entity's integer system classification and shape into Revit enums, and throws
 * InvalidParameterException carrying the entity's line number when a value has no match.
 * SetBuiltInParameter then writes size, flow configuration, direction, loss method, pressure drop,
 * flow and description onto the new element. The result is null when no face matches or the type
 * is neither Pipe nor Ducts. Creating elements changes the document, so calls must run inside an
 * open transaction.
 */
using CaltaRia.Entities;
using CaltaRia.Enumeration;
using CaltaRia.Exceptions;
using CaltaRia.Extensions;
using CaltaRia.Properties;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using NLog;
using System;
using System.Collections.Generic;


namespace CaltaRia.Helpers;

internal static class ConnectorUtil
{

    private static Logger logger = LogManager.GetCurrentClassLogger();

    public static ElementId CreateConnector(Document document,
        GeometryElement geometryElement, FaceType faceType, ConnectorEntity connector, XYZ origin)
    {
        document.ThrowIfNull(nameof(document));
        geometryElement.ThrowIfNull(nameof(geometryElement));
        connector.ThrowIfNull(nameof(connector));
        origin.ThrowIfNull(nameof(origin));

        List<PlanarFace> planarFaces = FaceUtil.GetPlanarFaces(geometryElement);

        ElementId connectorElementId = null;

        // The face must match both the direction of faceType and the given origin, within Revit's
        // tolerance.
        var face = FaceUtil.GetFace(faceType, planarFaces, origin);

        // When LogIfNull reports the face as missing, the method returns null rather than
        // throwing.
        if (face.LogIfNull("face", nameof(CreateConnector)))
        {
            return null;
        }

        // Any other connector type falls through, so connectorElementId stays null and null is
        // returned.
        switch (connector.Type)
        {
            case ConnectorType.Pipe:
                connectorElementId = CreatePipeConnector(document, connector, face);
                break;
            case ConnectorType.Ducts:
                connectorElementId = CreateDuctConnector(document, connector, face);
                break;
        }

        return connectorElementId;
    }

    private static ElementId CreatePipeConnector(Document familyDocument, ConnectorEntity connector, PlanarFace face)
    {
        // Pipe connectors are always created round, so Shape is ignored here and only the diameter
        // is set later.
        var systemType = GetPipeSystemType(connector.SystemClassification);

        // Unlike the duct path, this failure is logged before it is thrown.
        if (systemType == Autodesk.Revit.DB.Plumbing.PipeSystemType.UndefinedSystemType)
        {
            logger.Error($"{Resource.PIPE_SYSTEM_TYPE_PARAMETER_INVALID}. Line: {connector.LineNumber}");
            throw new InvalidParameterException(Resource.PIPE_SYSTEM_TYPE_PARAMETER_INVALID, connector.LineNumber);
        }

        var connectorElement = ConnectorElement.CreatePipeConnector(familyDocument,
            systemType,
            face.Reference);

        SetBuiltInParameter(connectorElement, ConnectorProfileType.Round, connector);

        return connectorElement.Id;
    }

    private static ElementId CreateDuctConnector(Document familyDocument, ConnectorEntity connector, PlanarFace face)
    {
        // Shape is validated before the system classification, so an entity with both values
        // invalid reports the profile error.
        var profile = GetProfileType(connector.Shape);

        if (profile == ConnectorProfileType.Invalid)
        {
            throw new InvalidParameterException(Resource.DUCT_CONNECTOR_PROFILE_PARAMETER_INVALID, connector.LineNumber);
        }

        var systemType = GetDuctSystemType(connector.SystemClassification);

        if (systemType == Autodesk.Revit.DB.Mechanical.DuctSystemType.UndefinedSystemType)
        {
            throw new InvalidParameterException(Resource.DUCT_CONNECTOR_SYSTEM_PARAMETER_INVALID, connector.LineNumber);
        }

        var connectorElement = ConnectorElement.CreateDuctConnector(familyDocument,
            systemType,
            profile,
            face.Reference);

        SetBuiltInParameter(connectorElement, profile, connector);

        return connectorElement.Id;
    }

    /// <summary>
    /// Every write uses ?., so a parameter the element lacks is skipped without error. DimX, DimY,
    /// FlowConfiguration, Direction and PressureDrop are written without conversion, so they must
    /// already be in Revit's internal units or codes; only flow is converted.
    /// </summary>
    private static void SetBuiltInParameter(ConnectorElement connectorElement,
        ConnectorProfileType connectorProfileType, ConnectorEntity connector)
    {
        Parameter parameter = null;

        switch (connectorProfileType)
        {
            // Round profiles take only DimX, as the diameter; rectangular and oval profiles take
            // DimX as height and DimY as width.
            case ConnectorProfileType.Round:
                parameter = connectorElement.get_Parameter(BuiltInParameter.RBS_CONNECTOR_DIAMETER_PARAM /*DIAMETER*/);
                parameter?.Set(connector.DimX);
                break;
            case ConnectorProfileType.Rectangular:
            case ConnectorProfileType.Oval:
                parameter = connectorElement.get_Parameter(BuiltInParameter.RBS_CONNECTOR_HEIGHT_PARAM /*HEIGHT*/);
                parameter?.Set(connector.DimX);

                parameter = connectorElement.get_Parameter(BuiltInParameter.RBS_CONNECTOR_WIDTH_PARAM /*WIDTH*/);
                parameter?.Set(connector.DimY);
                break;
        }

        switch (connector.Type)
        {
            case ConnectorType.Ducts:

                parameter = connectorElement.get_Parameter(BuiltInParameter.RBS_DUCT_FLOW_CONFIGURATION_PARAM/*RBS_DUCT_FLOW_CONFIGURATION_PARAM*/); 
                parameter?.Set(connector.FlowConfiguration);

                parameter = connectorElement.get_Parameter(BuiltInParameter.RBS_DUCT_FLOW_DIRECTION_PARAM); //DIRECTION
                parameter?.Set(connector.Direction);

                // RBS_DUCT_LOSS_METHOD_PARAM
                parameter = connectorElement.get_Parameter(BuiltInParameter.RBS_DUCT_LOSS_METHOD_PARAM);
                parameter?.Set(4); // choice value Specified Loss

                parameter = connectorElement.get_Parameter(BuiltInParameter.RBS_DUCT_COEFFICIENT_PARAM); //PRESSURE DROP
                parameter?.Set(connector.PressureDrop);

                parameter = connectorElement.get_Parameter(BuiltInParameter.RBS_DUCT_FLOW_PARAM); //FLOW
                // Flow is taken as cubic metres per hour and converted to Revit's internal flow
                // unit.
                var ductFlow = UnitsHelper.ConvertToInternal(connector.Flow, UnitTypeId.CubicMetersPerHour);
                parameter?.Set(ductFlow);

                break;
            case ConnectorType.Pipe:

                parameter = connectorElement.get_Parameter(BuiltInParameter.RBS_PIPE_FLOW_CONFIGURATION_PARAM); //FLOW CONFIGURATION
                parameter?.Set(connector.FlowConfiguration);

                parameter = connectorElement.get_Parameter(BuiltInParameter.RBS_PIPE_FLOW_DIRECTION_PARAM); //DIRECTION
                parameter?.Set(connector.Direction);

                // RBS_PIPING_LOSS_METHOD_PARAM
                parameter = connectorElement.get_Parameter(BuiltInParameter.RBS_PIPING_LOSS_METHOD_PARAM);
                parameter?.Set(4); // choice value of Specified Loss Coefficient

                parameter = connectorElement.get_Parameter(BuiltInParameter.RBS_PIPING_SYSTEM_COEFFICIENT_PARAM); //PRESSURE DROP
                parameter?.Set(connector.PressureDrop);

                parameter = connectorElement.get_Parameter(BuiltInParameter.RBS_PIPE_FLOW_PARAM);

                // Flow is divided by 60 and then read as litres per minute, so the entity's value
                // is handled as litres per hour: Flow 120 becomes 2 L/min before conversion.
                var litersPerMinute = GetLitersPerMinute(connector.Flow);
                var pipeFlow = UnitsHelper.ConvertToInternal(litersPerMinute, UnitTypeId.LitersPerMinute);

                parameter?.Set(pipeFlow);

                break;
        }

        // Runs after both type branches, so Description is written for pipe and duct connectors
        // alike.
        parameter = connectorElement.get_Parameter(BuiltInParameter.RBS_CONNECTOR_LOW_END_PARAM);
        parameter?.Set(connector.Description);

    }

    /// <summary>
    /// Any shape without a mapping yields Invalid, which CreateDuctConnector rejects.
    /// </summary>
    private static ConnectorProfileType GetProfileType(ConnectorShape shape)
    {
        switch (shape)
        {
            case ConnectorShape.Rectangle:
                return ConnectorProfileType.Rectangular;
            case ConnectorShape.Round:
                return ConnectorProfileType.Round;
            case ConnectorShape.Oval:
                return ConnectorProfileType.Oval;
        }
        return ConnectorProfileType.Invalid;
    }

    /// <summary>
    /// IsEnumDefined checks the raw integer against the enum's members, e.g. an integer that names
    /// no member maps to UndefinedSystemType; the caller also rejects a value that is itself
    /// UndefinedSystemType.
    /// </summary>
    private static Autodesk.Revit.DB.Mechanical.DuctSystemType GetDuctSystemType(int systemClassification)
    {
        return typeof(Autodesk.Revit.DB.Mechanical.DuctSystemType).IsEnumDefined(systemClassification)
            ? (Autodesk.Revit.DB.Mechanical.DuctSystemType) systemClassification
            : Autodesk.Revit.DB.Mechanical.DuctSystemType.UndefinedSystemType;
    }

    private static Autodesk.Revit.DB.Plumbing.PipeSystemType GetPipeSystemType(int systemClassification)
    {
        return typeof(Autodesk.Revit.DB.Plumbing.PipeSystemType).IsEnumDefined(systemClassification)
            ? (Autodesk.Revit.DB.Plumbing.PipeSystemType) systemClassification
            : Autodesk.Revit.DB.Plumbing.PipeSystemType.UndefinedSystemType;
    }

    /// <summary>
    /// Per-hour to per-minute: 90 becomes 1.5.
    /// </summary>
    private static double GetLitersPerMinute(double value) => value / 60;
}
