// Stand-in for the host's API (not the host itself): spec ids (data types) and parameter group ids.
namespace Autodesk.Revit.DB
{
    /// <summary>Identifiers of parameter data types. The nested String and Boolean classes shadow the System types here.</summary>
    public static class SpecTypeId
    {
        /// <summary>
        /// Every TypeId built from these prefixes lacks the version suffix that Revit's spec ids
        /// carry, so the text of a TypeId here does not match the host's, even though ids compare
        /// consistently with each other inside this stub.
        /// </summary>
        private const string AecPrefix = "autodesk.spec.aec:";
        private const string StringPrefix = "autodesk.spec.string:";
        private const string IntPrefix = "autodesk.spec.int:";
        private const string BooleanPrefix = "autodesk.spec.boolean:";
        private const string ReferencePrefix = "autodesk.spec.reference:";

        public static ForgeTypeId Number { get; } = new ForgeTypeId(AecPrefix + "number");
        public static ForgeTypeId Length { get; } = new ForgeTypeId(AecPrefix + "length");
        public static ForgeTypeId Area { get; } = new ForgeTypeId(AecPrefix + "area");
        public static ForgeTypeId Volume { get; } = new ForgeTypeId(AecPrefix + "volume");
        public static ForgeTypeId Angle { get; } = new ForgeTypeId(AecPrefix + "angle");
        public static ForgeTypeId Force { get; } = new ForgeTypeId(AecPrefix + "force");
        public static ForgeTypeId LinearForce { get; } = new ForgeTypeId(AecPrefix + "linearforce");
        public static ForgeTypeId AreaForce { get; } = new ForgeTypeId(AecPrefix + "areaforce");
        public static ForgeTypeId Moment { get; } = new ForgeTypeId(AecPrefix + "moment");
        public static ForgeTypeId HvacDensity { get; } = new ForgeTypeId(AecPrefix + "hvacdensity");
        public static ForgeTypeId HvacEnergy { get; } = new ForgeTypeId(AecPrefix + "hvacenergy");
        public static ForgeTypeId HvacFriction { get; } = new ForgeTypeId(AecPrefix + "hvacfriction");
        public static ForgeTypeId HvacPower { get; } = new ForgeTypeId(AecPrefix + "hvacpower");
        public static ForgeTypeId HvacPowerDensity { get; } = new ForgeTypeId(AecPrefix + "hvacpowerdensity");
        public static ForgeTypeId HvacPressure { get; } = new ForgeTypeId(AecPrefix + "hvacpressure");
        public static ForgeTypeId HvacTemperature { get; } = new ForgeTypeId(AecPrefix + "hvactemperature");
        public static ForgeTypeId HvacVelocity { get; } = new ForgeTypeId(AecPrefix + "hvacvelocity");
        public static ForgeTypeId AirFlow { get; } = new ForgeTypeId(AecPrefix + "airflow");
        public static ForgeTypeId DuctSize { get; } = new ForgeTypeId(AecPrefix + "ductsize");
        public static ForgeTypeId CrossSection { get; } = new ForgeTypeId(AecPrefix + "crosssection");
        public static ForgeTypeId HeatGain { get; } = new ForgeTypeId(AecPrefix + "heatgain");
        public static ForgeTypeId Current { get; } = new ForgeTypeId(AecPrefix + "current");
        public static ForgeTypeId ElectricalPotential { get; } = new ForgeTypeId(AecPrefix + "electricalpotential");
        public static ForgeTypeId ElectricalFrequency { get; } = new ForgeTypeId(AecPrefix + "electricalfrequency");
        public static ForgeTypeId Illuminance { get; } = new ForgeTypeId(AecPrefix + "illuminance");
        public static ForgeTypeId LuminousFlux { get; } = new ForgeTypeId(AecPrefix + "luminousflux");
        public static ForgeTypeId ElectricalPower { get; } = new ForgeTypeId(AecPrefix + "electricalpower");
        public static ForgeTypeId HvacRoughness { get; } = new ForgeTypeId(AecPrefix + "hvacroughness");
        public static ForgeTypeId ApparentPower { get; } = new ForgeTypeId(AecPrefix + "apparentpower");
        public static ForgeTypeId ElectricalPowerDensity { get; } = new ForgeTypeId(AecPrefix + "electricalpowerdensity");
        public static ForgeTypeId PipingDensity { get; } = new ForgeTypeId(AecPrefix + "pipingdensity");
        public static ForgeTypeId Flow { get; } = new ForgeTypeId(AecPrefix + "flow");
        public static ForgeTypeId PipingFriction { get; } = new ForgeTypeId(AecPrefix + "pipingfriction");
        public static ForgeTypeId PipingPressure { get; } = new ForgeTypeId(AecPrefix + "pipingpressure");
        public static ForgeTypeId PipingTemperature { get; } = new ForgeTypeId(AecPrefix + "pipingtemperature");
        public static ForgeTypeId PipingVelocity { get; } = new ForgeTypeId(AecPrefix + "pipingvelocity");
        public static ForgeTypeId PipingViscosity { get; } = new ForgeTypeId(AecPrefix + "pipingviscosity");
        public static ForgeTypeId PipeSize { get; } = new ForgeTypeId(AecPrefix + "pipesize");
        public static ForgeTypeId PipingRoughness { get; } = new ForgeTypeId(AecPrefix + "pipingroughness");
        public static ForgeTypeId Stress { get; } = new ForgeTypeId(AecPrefix + "stress");
        public static ForgeTypeId UnitWeight { get; } = new ForgeTypeId(AecPrefix + "unitweight");
        public static ForgeTypeId ThermalExpansionCoefficient { get; } = new ForgeTypeId(AecPrefix + "thermalexpansioncoefficient");
        public static ForgeTypeId LinearMoment { get; } = new ForgeTypeId(AecPrefix + "linearmoment");
        public static ForgeTypeId PointSpringCoefficient { get; } = new ForgeTypeId(AecPrefix + "pointspringcoefficient");
        public static ForgeTypeId RotationalPointSpringCoefficient { get; } = new ForgeTypeId(AecPrefix + "rotationalpointspringcoefficient");
        public static ForgeTypeId LineSpringCoefficient { get; } = new ForgeTypeId(AecPrefix + "linespringcoefficient");
        public static ForgeTypeId RotationalLineSpringCoefficient { get; } = new ForgeTypeId(AecPrefix + "rotationallinespringcoefficient");
        public static ForgeTypeId AreaSpringCoefficient { get; } = new ForgeTypeId(AecPrefix + "areaspringcoefficient");
        public static ForgeTypeId PipingVolume { get; } = new ForgeTypeId(AecPrefix + "pipingvolume");
        public static ForgeTypeId HvacViscosity { get; } = new ForgeTypeId(AecPrefix + "hvacviscosity");
        public static ForgeTypeId HeatTransferCoefficient { get; } = new ForgeTypeId(AecPrefix + "heattransfercoefficient");
        public static ForgeTypeId AirFlowDensity { get; } = new ForgeTypeId(AecPrefix + "airflowdensity");
        public static ForgeTypeId Slope { get; } = new ForgeTypeId(AecPrefix + "slope");
        public static ForgeTypeId CoolingLoad { get; } = new ForgeTypeId(AecPrefix + "coolingload");
        public static ForgeTypeId CoolingLoadDividedByArea { get; } = new ForgeTypeId(AecPrefix + "coolingloaddividedbyarea");
        public static ForgeTypeId CoolingLoadDividedByVolume { get; } = new ForgeTypeId(AecPrefix + "coolingloaddividedbyvolume");
        public static ForgeTypeId HeatingLoad { get; } = new ForgeTypeId(AecPrefix + "heatingload");
        public static ForgeTypeId HeatingLoadDividedByArea { get; } = new ForgeTypeId(AecPrefix + "heatingloaddividedbyarea");
        public static ForgeTypeId HeatingLoadDividedByVolume { get; } = new ForgeTypeId(AecPrefix + "heatingloaddividedbyvolume");
        public static ForgeTypeId AirFlowDividedByVolume { get; } = new ForgeTypeId(AecPrefix + "airflowdividedbyvolume");
        public static ForgeTypeId AirFlowDividedByCoolingLoad { get; } = new ForgeTypeId(AecPrefix + "airflowdividedbycoolingload");
        public static ForgeTypeId AreaDividedByCoolingLoad { get; } = new ForgeTypeId(AecPrefix + "areadividedbycoolingload");
        public static ForgeTypeId WireDiameter { get; } = new ForgeTypeId(AecPrefix + "wirediameter");
        public static ForgeTypeId HvacSlope { get; } = new ForgeTypeId(AecPrefix + "hvacslope");
        public static ForgeTypeId PipingSlope { get; } = new ForgeTypeId(AecPrefix + "pipingslope");
        public static ForgeTypeId Currency { get; } = new ForgeTypeId(AecPrefix + "currency");
        public static ForgeTypeId Efficacy { get; } = new ForgeTypeId(AecPrefix + "efficacy");
        public static ForgeTypeId Wattage { get; } = new ForgeTypeId(AecPrefix + "wattage");
        public static ForgeTypeId ColorTemperature { get; } = new ForgeTypeId(AecPrefix + "colortemperature");
        public static ForgeTypeId LuminousIntensity { get; } = new ForgeTypeId(AecPrefix + "luminousintensity");
        public static ForgeTypeId Luminance { get; } = new ForgeTypeId(AecPrefix + "luminance");
        public static ForgeTypeId AreaDividedByHeatingLoad { get; } = new ForgeTypeId(AecPrefix + "areadividedbyheatingload");
        public static ForgeTypeId Factor { get; } = new ForgeTypeId(AecPrefix + "factor");
        public static ForgeTypeId ElectricalTemperature { get; } = new ForgeTypeId(AecPrefix + "electricaltemperature");
        public static ForgeTypeId CableTraySize { get; } = new ForgeTypeId(AecPrefix + "cabletraysize");
        public static ForgeTypeId ConduitSize { get; } = new ForgeTypeId(AecPrefix + "conduitsize");
        public static ForgeTypeId ReinforcementVolume { get; } = new ForgeTypeId(AecPrefix + "reinforcementvolume");
        public static ForgeTypeId ReinforcementLength { get; } = new ForgeTypeId(AecPrefix + "reinforcementlength");
        public static ForgeTypeId DemandFactor { get; } = new ForgeTypeId(AecPrefix + "demandfactor");
        public static ForgeTypeId DuctInsulationThickness { get; } = new ForgeTypeId(AecPrefix + "ductinsulationthickness");
        public static ForgeTypeId DuctLiningThickness { get; } = new ForgeTypeId(AecPrefix + "ductliningthickness");
        public static ForgeTypeId PipeInsulationThickness { get; } = new ForgeTypeId(AecPrefix + "pipeinsulationthickness");
        public static ForgeTypeId ThermalResistance { get; } = new ForgeTypeId(AecPrefix + "thermalresistance");
        public static ForgeTypeId ThermalMass { get; } = new ForgeTypeId(AecPrefix + "thermalmass");
        public static ForgeTypeId Acceleration { get; } = new ForgeTypeId(AecPrefix + "acceleration");
        public static ForgeTypeId BarDiameter { get; } = new ForgeTypeId(AecPrefix + "bardiameter");
        public static ForgeTypeId CrackWidth { get; } = new ForgeTypeId(AecPrefix + "crackwidth");
        public static ForgeTypeId Displacement { get; } = new ForgeTypeId(AecPrefix + "displacement");
        public static ForgeTypeId Energy { get; } = new ForgeTypeId(AecPrefix + "energy");
        public static ForgeTypeId StructuralFrequency { get; } = new ForgeTypeId(AecPrefix + "structuralfrequency");
        public static ForgeTypeId Mass { get; } = new ForgeTypeId(AecPrefix + "mass");
        public static ForgeTypeId MassPerUnitLength { get; } = new ForgeTypeId(AecPrefix + "massperunitlength");
        public static ForgeTypeId MomentOfInertia { get; } = new ForgeTypeId(AecPrefix + "momentofinertia");
        public static ForgeTypeId SurfaceAreaPerUnitLength { get; } = new ForgeTypeId(AecPrefix + "surfaceareaperunitlength");
        public static ForgeTypeId Period { get; } = new ForgeTypeId(AecPrefix + "period");
        public static ForgeTypeId Pulsation { get; } = new ForgeTypeId(AecPrefix + "pulsation");
        public static ForgeTypeId ReinforcementArea { get; } = new ForgeTypeId(AecPrefix + "reinforcementarea");
        public static ForgeTypeId ReinforcementAreaPerUnitLength { get; } = new ForgeTypeId(AecPrefix + "reinforcementareaperunitlength");
        public static ForgeTypeId ReinforcementCover { get; } = new ForgeTypeId(AecPrefix + "reinforcementcover");
        public static ForgeTypeId ReinforcementSpacing { get; } = new ForgeTypeId(AecPrefix + "reinforcementspacing");
        public static ForgeTypeId Rotation { get; } = new ForgeTypeId(AecPrefix + "rotation");
        public static ForgeTypeId SectionArea { get; } = new ForgeTypeId(AecPrefix + "sectionarea");
        public static ForgeTypeId SectionDimension { get; } = new ForgeTypeId(AecPrefix + "sectiondimension");
        public static ForgeTypeId SectionModulus { get; } = new ForgeTypeId(AecPrefix + "sectionmodulus");
        public static ForgeTypeId SectionProperty { get; } = new ForgeTypeId(AecPrefix + "sectionproperty");
        public static ForgeTypeId StructuralVelocity { get; } = new ForgeTypeId(AecPrefix + "structuralvelocity");
        public static ForgeTypeId WarpingConstant { get; } = new ForgeTypeId(AecPrefix + "warpingconstant");
        public static ForgeTypeId Weight { get; } = new ForgeTypeId(AecPrefix + "weight");
        public static ForgeTypeId WeightPerUnitLength { get; } = new ForgeTypeId(AecPrefix + "weightperunitlength");
        public static ForgeTypeId ThermalConductivity { get; } = new ForgeTypeId(AecPrefix + "thermalconductivity");
        public static ForgeTypeId SpecificHeat { get; } = new ForgeTypeId(AecPrefix + "specificheat");
        public static ForgeTypeId SpecificHeatOfVaporization { get; } = new ForgeTypeId(AecPrefix + "specificheatofvaporization");
        public static ForgeTypeId Permeability { get; } = new ForgeTypeId(AecPrefix + "permeability");
        public static ForgeTypeId ElectricalResistivity { get; } = new ForgeTypeId(AecPrefix + "electricalresistivity");
        public static ForgeTypeId MassDensity { get; } = new ForgeTypeId(AecPrefix + "massdensity");
        public static ForgeTypeId MassPerUnitArea { get; } = new ForgeTypeId(AecPrefix + "massperunitarea");
        public static ForgeTypeId PipeDimension { get; } = new ForgeTypeId(AecPrefix + "pipedimension");
        public static ForgeTypeId PipeMass { get; } = new ForgeTypeId(AecPrefix + "pipemass");
        public static ForgeTypeId PipeMassPerUnitLength { get; } = new ForgeTypeId(AecPrefix + "pipemassperunitlength");
        public static ForgeTypeId HvacTemperatureDifference { get; } = new ForgeTypeId(AecPrefix + "hvactemperaturedifference");
        public static ForgeTypeId PipingTemperatureDifference { get; } = new ForgeTypeId(AecPrefix + "pipingtemperaturedifference");
        public static ForgeTypeId ElectricalTemperatureDifference { get; } = new ForgeTypeId(AecPrefix + "electricaltemperaturedifference");

        /// <summary>Specs stored as text.</summary>
        public static class String
        {
            public static ForgeTypeId Text { get; } = new ForgeTypeId(StringPrefix + "text");
            public static ForgeTypeId Url { get; } = new ForgeTypeId(StringPrefix + "url");
            public static ForgeTypeId MultilineText { get; } = new ForgeTypeId(StringPrefix + "multilinetext");
        }

        /// <summary>Specs stored as an integer 0/1.</summary>
        public static class Boolean
        {
            public static ForgeTypeId YesNo { get; } = new ForgeTypeId(BooleanPrefix + "yesno");
        }

        /// <summary>Specs stored as an integer.</summary>
        public static class Int
        {
            public static ForgeTypeId Integer { get; } = new ForgeTypeId(IntPrefix + "integer");
            public static ForgeTypeId NumberOfPoles { get; } = new ForgeTypeId(IntPrefix + "numberofpoles");
        }

        /// <summary>Specs stored as an element id.</summary>
        public static class Reference
        {
            public static ForgeTypeId Material { get; } = new ForgeTypeId(ReferencePrefix + "material");
            public static ForgeTypeId LoadClassification { get; } = new ForgeTypeId(ReferencePrefix + "loadclassification");
            public static ForgeTypeId Image { get; } = new ForgeTypeId(ReferencePrefix + "image");
        }

        /// <summary>
        /// Storage of a parameter of this spec: String.* text, Int.* and Boolean.* integer, Reference.* element id,
        /// every other spec a double. Decided by the TypeId prefix that each nested class uses.
        /// </summary>
        internal static StorageType GetStorageType(ForgeTypeId spec)
        {
            string id = spec?.TypeId ?? string.Empty;
            if (id.StartsWith(StringPrefix, System.StringComparison.Ordinal)) return StorageType.String;
            if (id.StartsWith(IntPrefix, System.StringComparison.Ordinal) || id.StartsWith(BooleanPrefix, System.StringComparison.Ordinal)) return StorageType.Integer;
            if (id.StartsWith(ReferencePrefix, System.StringComparison.Ordinal)) return StorageType.ElementId;
            return StorageType.Double;
        }
    }

    /// <summary>Identifiers of the parameter groups shown in the properties palette.</summary>
    public static class GroupTypeId
    {
        private const string Prefix = "autodesk.parameter.group:";

    public static ForgeTypeId General { get; } = new ForgeTypeId(Prefix + "general");
    public static ForgeTypeId Electrical { get; } = new ForgeTypeId(Prefix + "electrical");
    public static ForgeTypeId IdentityData { get; } = new ForgeTypeId(Prefix + "identitydata");
    public static ForgeTypeId Mechanical { get; } = new ForgeTypeId(Prefix + "mechanical");
    public static ForgeTypeId ElectricalCircuiting { get; } = new ForgeTypeId(Prefix + "electricalcircuiting");
    public static ForgeTypeId ElectricalLighting { get; } = new ForgeTypeId(Prefix + "electricallighting");
    public static ForgeTypeId ElectricalLoads { get; } = new ForgeTypeId(Prefix + "electricalloads");
    public static ForgeTypeId FireProtection { get; } = new ForgeTypeId(Prefix + "fireprotection");
    public static ForgeTypeId Graphics { get; } = new ForgeTypeId(Prefix + "graphics");
    public static ForgeTypeId MechanicalLoads { get; } = new ForgeTypeId(Prefix + "mechanicalloads");
    public static ForgeTypeId Plumbing { get; } = new ForgeTypeId(Prefix + "plumbing");
    public static ForgeTypeId Text { get; } = new ForgeTypeId(Prefix + "text");
    public static ForgeTypeId Visibility { get; } = new ForgeTypeId(Prefix + "visibility");
    public static ForgeTypeId Data { get; } = new ForgeTypeId(Prefix + "data");
    public static ForgeTypeId TrussFamilyTopChord { get; } = new ForgeTypeId(Prefix + "trussfamilytopchord");
    public static ForgeTypeId TrussFamilyVertWeb { get; } = new ForgeTypeId(Prefix + "trussfamilyvertweb");
    public static ForgeTypeId TrussFamilyDiagWeb { get; } = new ForgeTypeId(Prefix + "trussfamilydiagweb");
    public static ForgeTypeId TrussFamilyBottomChord { get; } = new ForgeTypeId(Prefix + "trussfamilybottomchord");
    public static ForgeTypeId AdskModelProperties { get; } = new ForgeTypeId(Prefix + "adskmodelproperties");
    public static ForgeTypeId AnalysisResults { get; } = new ForgeTypeId(Prefix + "analysisresults");
    public static ForgeTypeId AnalyticalAlignment { get; } = new ForgeTypeId(Prefix + "analyticalalignment");
    public static ForgeTypeId AnalyticalModel { get; } = new ForgeTypeId(Prefix + "analyticalmodel");
    public static ForgeTypeId AnalyticalProperties { get; } = new ForgeTypeId(Prefix + "analyticalproperties");
    public static ForgeTypeId Area { get; } = new ForgeTypeId(Prefix + "area");
    public static ForgeTypeId ConceptualEnergyData { get; } = new ForgeTypeId(Prefix + "conceptualenergydata");
    public static ForgeTypeId ConceptualEnergyDataBuildingServices { get; } = new ForgeTypeId(Prefix + "conceptualenergydatabuildingservices");
    public static ForgeTypeId Constraints { get; } = new ForgeTypeId(Prefix + "constraints");
    public static ForgeTypeId Construction { get; } = new ForgeTypeId(Prefix + "construction");
    public static ForgeTypeId ContinuousrailBeginBottomExtension { get; } = new ForgeTypeId(Prefix + "continuousrailbeginbottomextension");
    public static ForgeTypeId ContinuousrailEndTopExtension { get; } = new ForgeTypeId(Prefix + "continuousrailendtopextension");
    public static ForgeTypeId CouplerArray { get; } = new ForgeTypeId(Prefix + "couplerarray");
    public static ForgeTypeId CurtainGrid { get; } = new ForgeTypeId(Prefix + "curtaingrid");
    public static ForgeTypeId CurtainGridHoriz { get; } = new ForgeTypeId(Prefix + "curtaingridhoriz");
    public static ForgeTypeId CurtainGridn1 { get; } = new ForgeTypeId(Prefix + "curtaingridn1");
    public static ForgeTypeId CurtainGridn2 { get; } = new ForgeTypeId(Prefix + "curtaingridn2");
    public static ForgeTypeId CurtainGridU { get; } = new ForgeTypeId(Prefix + "curtaingridu");
    public static ForgeTypeId CurtainGridV { get; } = new ForgeTypeId(Prefix + "curtaingridv");
    public static ForgeTypeId CurtainGridVert { get; } = new ForgeTypeId(Prefix + "curtaingridvert");
    public static ForgeTypeId CurtainMullionHoriz { get; } = new ForgeTypeId(Prefix + "curtainmullionhoriz");
    public static ForgeTypeId CurtainMullionn1 { get; } = new ForgeTypeId(Prefix + "curtainmullionn1");
    public static ForgeTypeId CurtainMullionn2 { get; } = new ForgeTypeId(Prefix + "curtainmullionn2");
    public static ForgeTypeId CurtainMullionVert { get; } = new ForgeTypeId(Prefix + "curtainmullionvert");
    public static ForgeTypeId Display { get; } = new ForgeTypeId(Prefix + "display");
    public static ForgeTypeId DivisionGeometry { get; } = new ForgeTypeId(Prefix + "divisiongeometry");
    public static ForgeTypeId ElectricalAnalysis { get; } = new ForgeTypeId(Prefix + "electricalanalysis");
    public static ForgeTypeId EnergyAnalysis { get; } = new ForgeTypeId(Prefix + "energyanalysis");
    public static ForgeTypeId EnergyAnalysisAdvanced { get; } = new ForgeTypeId(Prefix + "energyanalysisadvanced");
    public static ForgeTypeId EnergyAnalysisBldgConsMtlThermalProps { get; } = new ForgeTypeId(Prefix + "energyanalysisbldgconsmtlthermalprops");
    public static ForgeTypeId EnergyAnalysisBuildingData { get; } = new ForgeTypeId(Prefix + "energyanalysisbuildingdata");
    public static ForgeTypeId EnergyAnalysisConceptualModel { get; } = new ForgeTypeId(Prefix + "energyanalysisconceptualmodel");
    public static ForgeTypeId EnergyAnalysisDetailedAndConceptualModels { get; } = new ForgeTypeId(Prefix + "energyanalysisdetailedandconceptualmodels");
    public static ForgeTypeId EnergyAnalysisDetailedModel { get; } = new ForgeTypeId(Prefix + "energyanalysisdetailedmodel");
    public static ForgeTypeId EnergyAnalysisRoomSpaceData { get; } = new ForgeTypeId(Prefix + "energyanalysisroomspacedata");
    public static ForgeTypeId FabricationProductData { get; } = new ForgeTypeId(Prefix + "fabricationproductdata");
    public static ForgeTypeId Fitting { get; } = new ForgeTypeId(Prefix + "fitting");
    public static ForgeTypeId Flexible { get; } = new ForgeTypeId(Prefix + "flexible");
    public static ForgeTypeId Forces { get; } = new ForgeTypeId(Prefix + "forces");
    public static ForgeTypeId GeoLocation { get; } = new ForgeTypeId(Prefix + "geolocation");
    public static ForgeTypeId Geometry { get; } = new ForgeTypeId(Prefix + "geometry");
    public static ForgeTypeId GeometryPositioning { get; } = new ForgeTypeId(Prefix + "geometrypositioning");
    public static ForgeTypeId GreenBuilding { get; } = new ForgeTypeId(Prefix + "greenbuilding");
    public static ForgeTypeId Ifc { get; } = new ForgeTypeId(Prefix + "ifc");
    public static ForgeTypeId Insulation { get; } = new ForgeTypeId(Prefix + "insulation");
    public static ForgeTypeId Length { get; } = new ForgeTypeId(Prefix + "length");
    public static ForgeTypeId LightPhotometrics { get; } = new ForgeTypeId(Prefix + "lightphotometrics");
    public static ForgeTypeId Lining { get; } = new ForgeTypeId(Prefix + "lining");
    public static ForgeTypeId Materials { get; } = new ForgeTypeId(Prefix + "materials");
    public static ForgeTypeId MechanicalAirflow { get; } = new ForgeTypeId(Prefix + "mechanicalairflow");
    public static ForgeTypeId Moments { get; } = new ForgeTypeId(Prefix + "moments");
    public static ForgeTypeId Nodes { get; } = new ForgeTypeId(Prefix + "nodes");
    public static ForgeTypeId OverallLegend { get; } = new ForgeTypeId(Prefix + "overalllegend");
    public static ForgeTypeId Pattern { get; } = new ForgeTypeId(Prefix + "pattern");
    public static ForgeTypeId PatternApplication { get; } = new ForgeTypeId(Prefix + "patternapplication");
    public static ForgeTypeId PrimaryEnd { get; } = new ForgeTypeId(Prefix + "primaryend");
    public static ForgeTypeId Phasing { get; } = new ForgeTypeId(Prefix + "phasing");
    public static ForgeTypeId Profile { get; } = new ForgeTypeId(Prefix + "profile");
    public static ForgeTypeId Profilen1 { get; } = new ForgeTypeId(Prefix + "profilen1");
    public static ForgeTypeId Profilen2 { get; } = new ForgeTypeId(Prefix + "profilen2");
    public static ForgeTypeId RailingSystemFamilyHandrails { get; } = new ForgeTypeId(Prefix + "railingsystemfamilyhandrails");
    public static ForgeTypeId RailingSystemFamilySegmentPattern { get; } = new ForgeTypeId(Prefix + "railingsystemfamilysegmentpattern");
    public static ForgeTypeId RailingSystemFamilyTopRail { get; } = new ForgeTypeId(Prefix + "railingsystemfamilytoprail");
    public static ForgeTypeId RailingSystemSecondaryFamilyHandrails { get; } = new ForgeTypeId(Prefix + "railingsystemsecondaryfamilyhandrails");
    public static ForgeTypeId RailingSystemSegmentPatternRemainder { get; } = new ForgeTypeId(Prefix + "railingsystemsegmentpatternremainder");
    public static ForgeTypeId RailingSystemSegmentPatternRepeat { get; } = new ForgeTypeId(Prefix + "railingsystemsegmentpatternrepeat");
    public static ForgeTypeId RailingSystemSegmentPosts { get; } = new ForgeTypeId(Prefix + "railingsystemsegmentposts");
    public static ForgeTypeId RailingSystemSegmentUGrid { get; } = new ForgeTypeId(Prefix + "railingsystemsegmentugrid");
    public static ForgeTypeId RailingSystemSegmentVGrid { get; } = new ForgeTypeId(Prefix + "railingsystemsegmentvgrid");
    public static ForgeTypeId RebarArray { get; } = new ForgeTypeId(Prefix + "rebararray");
    public static ForgeTypeId RebarSystemLayers { get; } = new ForgeTypeId(Prefix + "rebarsystemlayers");
    public static ForgeTypeId Reference { get; } = new ForgeTypeId(Prefix + "reference");
    public static ForgeTypeId ReleasesMemberForces { get; } = new ForgeTypeId(Prefix + "releasesmemberforces");
    public static ForgeTypeId RotationAbout { get; } = new ForgeTypeId(Prefix + "rotationabout");
    public static ForgeTypeId RouteAnalysis { get; } = new ForgeTypeId(Prefix + "routeanalysis");
    public static ForgeTypeId SecondaryEnd { get; } = new ForgeTypeId(Prefix + "secondaryend");
    public static ForgeTypeId SegmentsFittings { get; } = new ForgeTypeId(Prefix + "segmentsfittings");
    public static ForgeTypeId SlabShapeEdit { get; } = new ForgeTypeId(Prefix + "slabshapeedit");
    public static ForgeTypeId SplitProfileDimensions { get; } = new ForgeTypeId(Prefix + "splitprofiledimensions");
    public static ForgeTypeId StairRisers { get; } = new ForgeTypeId(Prefix + "stairrisers");
    public static ForgeTypeId StairsCalculatorRules { get; } = new ForgeTypeId(Prefix + "stairscalculatorrules");
    public static ForgeTypeId StairsOpenEndConnection { get; } = new ForgeTypeId(Prefix + "stairsopenendconnection");
    public static ForgeTypeId StairsSupports { get; } = new ForgeTypeId(Prefix + "stairssupports");
    public static ForgeTypeId StairsTreadsRisers { get; } = new ForgeTypeId(Prefix + "stairstreadsrisers");
    public static ForgeTypeId StairStringers { get; } = new ForgeTypeId(Prefix + "stairstringers");
    public static ForgeTypeId StairsWinders { get; } = new ForgeTypeId(Prefix + "stairswinders");
    public static ForgeTypeId StairTreads { get; } = new ForgeTypeId(Prefix + "stairtreads");
    public static ForgeTypeId Structural { get; } = new ForgeTypeId(Prefix + "structural");
    public static ForgeTypeId StructuralAnalysis { get; } = new ForgeTypeId(Prefix + "structuralanalysis");
    public static ForgeTypeId StructuralSectionGeometry { get; } = new ForgeTypeId(Prefix + "structuralsectiongeometry");
    public static ForgeTypeId Support { get; } = new ForgeTypeId(Prefix + "support");
    public static ForgeTypeId SystemtypeRisedrop { get; } = new ForgeTypeId(Prefix + "systemtyperisedrop");
    public static ForgeTypeId Termination { get; } = new ForgeTypeId(Prefix + "termination");
    public static ForgeTypeId Title { get; } = new ForgeTypeId(Prefix + "title");
    public static ForgeTypeId TranslationIn { get; } = new ForgeTypeId(Prefix + "translationin");
    public static ForgeTypeId Underlay { get; } = new ForgeTypeId(Prefix + "underlay");
    public static ForgeTypeId ViewCamera { get; } = new ForgeTypeId(Prefix + "viewcamera");
    public static ForgeTypeId ViewExtents { get; } = new ForgeTypeId(Prefix + "viewextents");
    }
}
