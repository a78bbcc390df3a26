// Stand-in for the host's API (not the host itself): the enums that the plug-in uses, with the host's values.
namespace Autodesk.Revit.DB
{
    public enum StorageType { None = 0, Integer = 1, Double = 2, String = 3, ElementId = 4 }

    public enum ConnectorProfileType { Invalid = -1, Round = 0, Rectangular = 1, Oval = 2 }

    public enum TransactionStatus { Uninitialized, Started, RolledBack, Committed }

    public enum Domain { Undefined, DomainHvac, DomainPiping }

    public enum BuiltInParameter
    {
        INVALID = -1,
        /// <summary>
        /// In this stub these members count up from 0 in order, unlike Revit, where each built-in
        /// parameter has its own large negative id.
        /// </summary>
        RBS_CONNECTOR_DIAMETER_PARAM,
        RBS_CONNECTOR_HEIGHT_PARAM,
        RBS_CONNECTOR_WIDTH_PARAM,
        RBS_CONNECTOR_LOW_END_PARAM,
        RBS_DUCT_FLOW_CONFIGURATION_PARAM,
        RBS_DUCT_FLOW_DIRECTION_PARAM,
        RBS_DUCT_LOSS_METHOD_PARAM,
        RBS_DUCT_COEFFICIENT_PARAM,
        RBS_DUCT_FLOW_PARAM,
        RBS_PIPE_FLOW_CONFIGURATION_PARAM,
        RBS_PIPE_FLOW_DIRECTION_PARAM,
        RBS_PIPING_LOSS_METHOD_PARAM,
        RBS_PIPING_SYSTEM_COEFFICIENT_PARAM,
        RBS_PIPE_FLOW_PARAM,
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public enum DuctSystemType { UndefinedSystemType = 0, SupplyAir = 1, ReturnAir = 2, ExhaustAir = 3, OtherAir = 4, Fitting = 28, Global = 29 }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public enum PipeSystemType
    {
        UndefinedSystemType = 0, SupplyHydronic = 7, ReturnHydronic = 8, Sanitary = 16, Vent = 17, DomesticHotWater = 19,
        DomesticColdWater = 20, OtherPipe = 22, FireProtectWet = 23, FireProtectDry = 24, FireProtectPreaction = 25,
        FireProtectOther = 26, Fitting = 28, Global = 29
    }
}

namespace Autodesk.Revit.DB.Structure
{
    /// <summary>
    /// Only NonStructural is defined here, while Revit's enum also has other members such as Beam
    /// and Column.
    /// </summary>
    public enum StructuralType { NonStructural = 0 }
}

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Manual = 1, ReadOnly = 2 }

    public enum RegenerationOption { Manual = 1 }

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class TransactionAttribute : System.Attribute
    {
        public TransactionAttribute(TransactionMode mode) { Mode = mode; }
        public TransactionMode Mode { get; }
    }

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class RegenerationAttribute : System.Attribute
    {
        public RegenerationAttribute(RegenerationOption option) { Option = option; }
        public RegenerationOption Option { get; }
    }
}
