/*
 * Turns the program's own numeric group and parameter-type codes into Revit ForgeTypeId values
 * used when creating family parameters. Each public Try method first checks that the integer is a
 * declared member of the matching enum and then resolves it. Groups go through an explicit switch
 * that returns a blank id for anything unmapped. Parameter types are looked up by enum name in a
 * dictionary built by reflection over SpecTypeId and four of its nested classes. A blank or
 * missing result becomes a false return.
 */
using CaltaRia.Enumeration;
using CaltaRia.Extensions;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CaltaRia.Helpers
{
    /// <summary>
    /// Helper class for parameters.
    /// </summary>
    public static class ParametersHelper
    {
        /// <summary>
        /// Maps a numeric group code to the design tool's group id. The code must be a defined
        /// AlvifenParameterGroup value; undefined codes and groups without a mapping both return
        /// false.
        /// </summary>
        public static bool TryGetParameterGroup(int alvifenGroup, out ForgeTypeId revitGroup)
        {
            // The out value is assigned first so that an undefined code returns an id with an
            // empty TypeId, not null; callers must check the return value rather than the id.
            revitGroup = new ForgeTypeId(string.Empty);

            // IsEnumDefined accepts only values that equal a declared member exactly, so a code
            // such as -1, or any value no member carries, goes straight to the false return
            // without reaching the switch.
            if (typeof(AlvifenParameterGroup).IsEnumDefined(alvifenGroup))
            {
                // The cast comes after the defined check because a cast alone would accept any
                // integer and hand an undeclared value to the switch.
                var group = (AlvifenParameterGroup)alvifenGroup;

                // A defined code can still fail here: a member with no case in the switch yields a
                // blank id and therefore false.
                return TryGetGroupTypeIdFromEnum(group, out revitGroup);
            }

            return false;
        }
        /// <summary>
        /// Maps a numeric parameter-type code to a Revit spec id. The code must be a defined
        /// AlvifenParameterType value. FixtureUnit is the only member handled by hand; every other
        /// member succeeds only if its enum name is also the name of a public static ForgeTypeId
        /// property in the reflected spec classes.
        /// </summary>
        public static bool TryGetParameterType(int parameterType, out ForgeTypeId revitType)
        {
            // The empty id survives only for an undefined code; a failed name lookup below
            // overwrites it with null through TryGetValue.
            revitType = new ForgeTypeId(string.Empty);

            if (typeof(AlvifenParameterType).IsEnumDefined(parameterType))
            {
                var type = (AlvifenParameterType)parameterType;

                // FixtureUnit is resolved before the name lookup, so it succeeds whether or not
                // any spec property carries its name.
                if (type == AlvifenParameterType.FixtureUnit)
                {
                    // Number is the unitless numeric spec, so fixture-unit values get no unit
                    // conversion on the Revit side.
                    revitType = SpecTypeId.Number;

                    return true;
                }
                else
                {
                    // The key is the enum member's name, compared with the dictionary's default
                    // case-sensitive ordinal comparer. For example, a member named Length succeeds
                    // only if a reflected class exposes a property spelled exactly Length. The
                    // dictionary is rebuilt by reflection on every call. A miss sets revitType to
                    // null and returns false.
                    return GetAllForgeTypeNamesIdsDictionary().TryGetValue(type.ToString(), out revitType);
                }
            }

            return false;
        }
        /// <summary>
        /// Builds a name-to-id table from the public static properties declared directly on
        /// SpecTypeId and on its nested String, Boolean, Int and Reference classes; DeclaredOnly
        /// keeps inherited statics out. Each property is read with GetValue(null) because it is
        /// static, and any value that is not a ForgeTypeId becomes null through the as cast and is
        /// filtered out. Property names must be unique across all five classes, because the first
        /// ToDictionary throws on a repeated key before the filter runs. Sorting by name affects
        /// enumeration order only, not lookups.
        /// </summary>
        private static Dictionary<string, ForgeTypeId> GetAllForgeTypeNamesIdsDictionary()
        {
            return new[]
                {
                    typeof(SpecTypeId),
                    typeof(SpecTypeId.String),
                    typeof(SpecTypeId.Boolean),
                    typeof(SpecTypeId.Int),
                    typeof(SpecTypeId.Reference),
                }
                .SelectMany(type => type.GetProperties(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
                .ToDictionary(propertyInfo => propertyInfo.Name, propertyInfo => propertyInfo.GetValue(null) as ForgeTypeId)
                .Where(kvPair => kvPair.Value is not null)
                .OrderBy(kvPair => kvPair.Key)
                .ToDictionary(kvPair => kvPair.Key, kvPair => kvPair.Value);
        }

        /// <summary>
        /// Succeeds when the mapped id has a non-blank TypeId. The switch's default branch returns
        /// a parameterless ForgeTypeId, and that is what turns an unmapped member into false. The
        /// id is still written to the out parameter when the result is false.
        /// </summary>
        private static bool TryGetGroupTypeIdFromEnum(AlvifenParameterGroup group, out ForgeTypeId id)
        {
            id = GetGroupTypeIdFromEnum(group);

            return !string.IsNullOrWhiteSpace(id.TypeId);
        }

        /// <summary>
        /// One case per AlvifenParameterGroup member. A new enum member needs a case here, or
        /// TryGetParameterGroup rejects it even though IsEnumDefined accepts it.
        /// </summary>
        private static ForgeTypeId GetGroupTypeIdFromEnum(AlvifenParameterGroup group)
        {
            switch (group)
            {
                case AlvifenParameterGroup.General: return GroupTypeId.General;
                case AlvifenParameterGroup.Electrical: return GroupTypeId.Electrical;
                case AlvifenParameterGroup.IdentityData: return GroupTypeId.IdentityData;
                case AlvifenParameterGroup.Mechanical: return GroupTypeId.Mechanical;
                case AlvifenParameterGroup.ElectricalCircuiting: return GroupTypeId.ElectricalCircuiting;
                // The enum member is spelled ElectricalLightning while the Revit group is
                // ElectricalLighting. Groups are matched by explicit cases rather than by name, so
                // the two spellings need not agree, unlike parameter types.
                case AlvifenParameterGroup.ElectricalLightning: return GroupTypeId.ElectricalLighting;
                case AlvifenParameterGroup.ElectricalLoads: return GroupTypeId.ElectricalLoads;
                case AlvifenParameterGroup.FireProtection: return GroupTypeId.FireProtection;
                case AlvifenParameterGroup.Graphics: return GroupTypeId.Graphics;
                case AlvifenParameterGroup.MechanicalLoads: return GroupTypeId.MechanicalLoads;
                case AlvifenParameterGroup.Plumbing: return GroupTypeId.Plumbing;
                case AlvifenParameterGroup.Text: return GroupTypeId.Text;
                case AlvifenParameterGroup.Visibility: return GroupTypeId.Visibility;
                case AlvifenParameterGroup.Data: return GroupTypeId.Data;
                case AlvifenParameterGroup.TrussFamilyTopChord: return GroupTypeId.TrussFamilyTopChord;
                case AlvifenParameterGroup.TrussFamilyVertWeb: return GroupTypeId.TrussFamilyVertWeb;
                case AlvifenParameterGroup.TrussFamilyDiagWeb: return GroupTypeId.TrussFamilyDiagWeb;
                case AlvifenParameterGroup.TrussFamilyBottomChord: return GroupTypeId.TrussFamilyBottomChord;
                case AlvifenParameterGroup.AdskModelProperties: return GroupTypeId.AdskModelProperties;
                case AlvifenParameterGroup.AnalysisResults: return GroupTypeId.AnalysisResults;
                case AlvifenParameterGroup.AnalyticalAlignment: return GroupTypeId.AnalyticalAlignment;
                case AlvifenParameterGroup.AnalyticalModel: return GroupTypeId.AnalyticalModel;
                case AlvifenParameterGroup.AnalyticalProperties: return GroupTypeId.AnalyticalProperties;
                case AlvifenParameterGroup.Area: return GroupTypeId.Area;
                case AlvifenParameterGroup.ConceptualEnergyData: return GroupTypeId.ConceptualEnergyData;
                case AlvifenParameterGroup.ConceptualEnergyDataBuildingServices: return GroupTypeId.ConceptualEnergyDataBuildingServices;
                case AlvifenParameterGroup.Constraints: return GroupTypeId.Constraints;
                case AlvifenParameterGroup.Construction: return GroupTypeId.Construction;
                case AlvifenParameterGroup.ContinuousrailBeginBottomExtension: return GroupTypeId.ContinuousrailBeginBottomExtension;
                case AlvifenParameterGroup.ContinuousrailEndTopExtension: return GroupTypeId.ContinuousrailEndTopExtension;
                case AlvifenParameterGroup.CouplerArray: return GroupTypeId.CouplerArray;
                case AlvifenParameterGroup.CurtainGrid: return GroupTypeId.CurtainGrid;
                case AlvifenParameterGroup.CurtainGridHoriz: return GroupTypeId.CurtainGridHoriz;
                case AlvifenParameterGroup.CurtainGridn1: return GroupTypeId.CurtainGridn1;
                case AlvifenParameterGroup.CurtainGridn2: return GroupTypeId.CurtainGridn2;
                case AlvifenParameterGroup.CurtainGridU: return GroupTypeId.CurtainGridU;
                case AlvifenParameterGroup.CurtainGridV: return GroupTypeId.CurtainGridV;
                case AlvifenParameterGroup.CurtainGridVert: return GroupTypeId.CurtainGridVert;
                case AlvifenParameterGroup.CurtainMullionHoriz: return GroupTypeId.CurtainMullionHoriz;
                case AlvifenParameterGroup.CurtainMullionn1: return GroupTypeId.CurtainMullionn1;
                case AlvifenParameterGroup.CurtainMullionn2: return GroupTypeId.CurtainMullionn2;
                case AlvifenParameterGroup.CurtainMullionVert: return GroupTypeId.CurtainMullionVert;
                case AlvifenParameterGroup.Display: return GroupTypeId.Display;
                case AlvifenParameterGroup.DivisionGeometry: return GroupTypeId.DivisionGeometry;
                case AlvifenParameterGroup.ElectricalAnalysis: return GroupTypeId.ElectricalAnalysis;
                case AlvifenParameterGroup.EnergyAnalysis: return GroupTypeId.EnergyAnalysis;
                case AlvifenParameterGroup.EnergyAnalysisAdvanced: return GroupTypeId.EnergyAnalysisAdvanced;
                case AlvifenParameterGroup.EnergyAnalysisBldgConsMtlThermalProps: return GroupTypeId.EnergyAnalysisBldgConsMtlThermalProps;
                case AlvifenParameterGroup.EnergyAnalysisBuildingData: return GroupTypeId.EnergyAnalysisBuildingData;
                case AlvifenParameterGroup.EnergyAnalysisConceptualModel: return GroupTypeId.EnergyAnalysisConceptualModel;
                case AlvifenParameterGroup.EnergyAnalysisDetailedAndConceptualModels: return GroupTypeId.EnergyAnalysisDetailedAndConceptualModels;
                case AlvifenParameterGroup.EnergyAnalysisDetailedModel: return GroupTypeId.EnergyAnalysisDetailedModel;
                case AlvifenParameterGroup.EnergyAnalysisRoomSpaceData: return GroupTypeId.EnergyAnalysisRoomSpaceData;
                case AlvifenParameterGroup.FabricationProductData: return GroupTypeId.FabricationProductData;
                case AlvifenParameterGroup.Fitting: return GroupTypeId.Fitting;
                case AlvifenParameterGroup.Flexible: return GroupTypeId.Flexible;
                case AlvifenParameterGroup.Forces: return GroupTypeId.Forces;
                case AlvifenParameterGroup.GeoLocation: return GroupTypeId.GeoLocation;
                case AlvifenParameterGroup.Geometry: return GroupTypeId.Geometry;
                case AlvifenParameterGroup.GeometryPositioning: return GroupTypeId.GeometryPositioning;
                case AlvifenParameterGroup.GreenBuilding: return GroupTypeId.GreenBuilding;
                case AlvifenParameterGroup.Ifc: return GroupTypeId.Ifc;
                case AlvifenParameterGroup.Insulation: return GroupTypeId.Insulation;
                case AlvifenParameterGroup.Length: return GroupTypeId.Length;
                case AlvifenParameterGroup.LightPhotometrics: return GroupTypeId.LightPhotometrics;
                case AlvifenParameterGroup.Lining: return GroupTypeId.Lining;
                case AlvifenParameterGroup.Materials: return GroupTypeId.Materials;
                case AlvifenParameterGroup.MechanicalAirflow: return GroupTypeId.MechanicalAirflow;
                case AlvifenParameterGroup.Moments: return GroupTypeId.Moments;
                case AlvifenParameterGroup.Nodes: return GroupTypeId.Nodes;
                case AlvifenParameterGroup.OverallLegend: return GroupTypeId.OverallLegend;
                case AlvifenParameterGroup.Pattern: return GroupTypeId.Pattern;
                case AlvifenParameterGroup.PatternApplication: return GroupTypeId.PatternApplication;
                case AlvifenParameterGroup.PrimaryEnd: return GroupTypeId.PrimaryEnd;
                case AlvifenParameterGroup.Phasing: return GroupTypeId.Phasing;
                case AlvifenParameterGroup.Profile: return GroupTypeId.Profile;
                case AlvifenParameterGroup.Profilen1: return GroupTypeId.Profilen1;
                case AlvifenParameterGroup.Profilen2: return GroupTypeId.Profilen2;
                case AlvifenParameterGroup.RailingSystemFamilyHandrails: return GroupTypeId.RailingSystemFamilyHandrails;
                case AlvifenParameterGroup.RailingSystemFamilySegmentPattern: return GroupTypeId.RailingSystemFamilySegmentPattern;
                case AlvifenParameterGroup.RailingSystemFamilyTopRail: return GroupTypeId.RailingSystemFamilyTopRail;
                case AlvifenParameterGroup.RailingSystemSecondaryFamilyHandrails: return GroupTypeId.RailingSystemSecondaryFamilyHandrails;
                case AlvifenParameterGroup.RailingSystemSegmentPatternRemainder: return GroupTypeId.RailingSystemSegmentPatternRemainder;
                case AlvifenParameterGroup.RailingSystemSegmentPatternRepeat: return GroupTypeId.RailingSystemSegmentPatternRepeat;
                case AlvifenParameterGroup.RailingSystemSegmentPosts: return GroupTypeId.RailingSystemSegmentPosts;
                case AlvifenParameterGroup.RailingSystemSegmentUGrid: return GroupTypeId.RailingSystemSegmentUGrid;
                case AlvifenParameterGroup.RailingSystemSegmentVGrid: return GroupTypeId.RailingSystemSegmentVGrid;
                case AlvifenParameterGroup.RebarArray: return GroupTypeId.RebarArray;
                case AlvifenParameterGroup.RebarSystemLayers: return GroupTypeId.RebarSystemLayers;
                case AlvifenParameterGroup.Reference: return GroupTypeId.Reference;
                case AlvifenParameterGroup.ReleasesMemberForces: return GroupTypeId.ReleasesMemberForces;
                case AlvifenParameterGroup.RotationAbout: return GroupTypeId.RotationAbout;
                case AlvifenParameterGroup.RouteAnalysis: return GroupTypeId.RouteAnalysis;
                case AlvifenParameterGroup.SecondaryEnd: return GroupTypeId.SecondaryEnd;
                case AlvifenParameterGroup.SegmentsFittings: return GroupTypeId.SegmentsFittings;
                case AlvifenParameterGroup.SlabShapeEdit: return GroupTypeId.SlabShapeEdit;
                case AlvifenParameterGroup.SplitProfileDimensions: return GroupTypeId.SplitProfileDimensions;
                case AlvifenParameterGroup.StairRisers: return GroupTypeId.StairRisers;
                case AlvifenParameterGroup.StairsCalculatorRules: return GroupTypeId.StairsCalculatorRules;
                case AlvifenParameterGroup.StairsOpenEndConnection: return GroupTypeId.StairsOpenEndConnection;
                case AlvifenParameterGroup.StairsSupports: return GroupTypeId.StairsSupports;
                case AlvifenParameterGroup.StairsTreadsRisers: return GroupTypeId.StairsTreadsRisers;
                case AlvifenParameterGroup.StairStringers: return GroupTypeId.StairStringers;
                case AlvifenParameterGroup.StairsWinders: return GroupTypeId.StairsWinders;
                case AlvifenParameterGroup.StairTreads: return GroupTypeId.StairTreads;
                case AlvifenParameterGroup.Structural: return GroupTypeId.Structural;
                case AlvifenParameterGroup.StructuralAnalysis: return GroupTypeId.StructuralAnalysis;
                case AlvifenParameterGroup.StructuralSectionGeometry: return GroupTypeId.StructuralSectionGeometry;
                case AlvifenParameterGroup.Support: return GroupTypeId.Support;
                case AlvifenParameterGroup.SystemtypeRisedrop: return GroupTypeId.SystemtypeRisedrop;
                case AlvifenParameterGroup.Termination: return GroupTypeId.Termination;
                case AlvifenParameterGroup.Title: return GroupTypeId.Title;
                case AlvifenParameterGroup.TranslationIn: return GroupTypeId.TranslationIn;
                case AlvifenParameterGroup.Underlay: return GroupTypeId.Underlay;
                case AlvifenParameterGroup.ViewCamera: return GroupTypeId.ViewCamera;
                case AlvifenParameterGroup.ViewExtents: return GroupTypeId.ViewExtents;
                // Reached by any defined member that has no case above. The blank id it returns is
                // what TryGetGroupTypeIdFromEnum reports as failure.
                default: return new ForgeTypeId();
            }
        }
    }
}
