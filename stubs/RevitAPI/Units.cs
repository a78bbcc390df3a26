// Stand-in for the host's API (not the host itself): unit ids and conversion of values to the host's internal units.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Autodesk.Revit.DB
{
    /// <summary>Identifier of a unit, spec or group; two ids are equal when their TypeId strings are equal.</summary>
    public class ForgeTypeId : IEquatable<ForgeTypeId>
    {
        /// <summary>
        /// Gives every unit id a converter to internal units: each UnitTypeId property is built
        /// during type initialization by U, which turns a Dim factor and optional offset into a
        /// linear function, or by F for the slope and ratio units, and both register that function
        /// under the id string in ToInternal, where ConvertToInternalUnits looks it up by TypeId.
        /// Equality and hashing use only that string, so a newly built id with the same text
        /// converts the same way as the property.
        /// </summary>
        public ForgeTypeId() : this(string.Empty) { }

        public ForgeTypeId(string typeId) { TypeId = typeId ?? string.Empty; }

        public string TypeId { get; }

        public bool Equals(ForgeTypeId other) => other is not null && string.Equals(TypeId, other.TypeId, StringComparison.Ordinal);

        public override bool Equals(object obj) => Equals(obj as ForgeTypeId);

        public override int GetHashCode() => StringComparer.Ordinal.GetHashCode(TypeId);

        public override string ToString() => TypeId;

        public static bool operator ==(ForgeTypeId left, ForgeTypeId right) => left is null ? right is null : left.Equals(right);

        public static bool operator !=(ForgeTypeId left, ForgeTypeId right) => !(left == right);
    }

    /// <summary>
    /// Unit ids. Each line below names a unit and says how a value in it becomes a value in internal units
    /// (foot, kilogram, second, radian, kelvin, ampere, candela); TypeId is "autodesk.unit.unit:" + lower-case name.
    /// </summary>
    public static class UnitTypeId
    {
        // Static fields are initialized in textual order: this map and the units in SI below come before the properties that use them.
        internal static readonly Dictionary<string, Func<double, double>> ToInternal = new Dictionary<string, Func<double, double>>();

        // Units as plain numbers in internal units, except that metric ones stay in SI in a Dim, which counts the power of the
        // metre; U divides by 0.3048^power once, so 304.8 mm is exactly 1.0 and 1 ft, 1 ft³ are exactly 1 (1 in = 0.0254 m = 1/12 ft).
        private const double Ft = 1, In = Ft / 12, Yd = 3 * Ft, Mi = 5280 * Ft, Gal = 231 * In * In * In, Deg = Math.PI / 180;
        private const double Kg = 1, Gram = 1e-3 * Kg, Lbm = 0.45359237 * Kg, Grain = 64.79891e-6 * Kg;
        private const double S = 1, Min = 60 * S, Hr = 3600 * S, K = 1, DF = 5.0 / 9.0 * K, A = 1, Cd = 1, Lm = Cd;
        private static readonly Dim M = new Dim(1, 1), Cm = 0.01 * M, Mm = 1e-3 * M, Ltr = 1e-3 * M * M * M;
        private static readonly Dim N = Kg * M / (S * S), Lbf = 4.4482216152605 * N, Kip = 1000 * Lbf, Kgf = 9.80665 * N;
        private static readonly Dim Pa = N / (M * M), InH2O = 248.84 * Pa, FtH2O = 2988.98 * Pa, InHg = 3386.389 * Pa;
        private static readonly Dim J = N * M, Btu = 1055.05585262 * J, Cal = 4.184 * J, W = J / S, TR = 12000 * Btu / Hr, V = W / A;

        private readonly struct Dim
        {
            public readonly double Si; public readonly int L;
            public Dim(double si, int l) { Si = si; L = l; }
            public static implicit operator Dim(double si) => new Dim(si, 0);
            public static Dim operator *(Dim a, Dim b) => new Dim(a.Si * b.Si, a.L + b.L);
            public static Dim operator /(Dim a, Dim b) => new Dim(a.Si / b.Si, a.L - b.L);
            public double ToInternal => L >= 0 ? Si / Math.Pow(0.3048, L) : Si * Math.Pow(0.3048, -L);
        }

        private static Dim Pow(Dim d, int n) => new Dim(Math.Pow(d.Si, n), d.L * n);

        private static ForgeTypeId U(Dim unit, double offset = 0, [CallerMemberName] string name = null)
        {
            double factor = unit.ToInternal;
            return F(v => v * factor + offset, name);
        }

        private static ForgeTypeId F(Func<double, double> toInternal, [CallerMemberName] string name = null)
        {
            // Ids here are the prefix plus the lower-case member name with no version suffix,
            // unlike the host's unit ids, which end in one, so a TypeId string taken from the host
            // does not equal these.
            var id = new ForgeTypeId("autodesk.unit.unit:" + name.ToLowerInvariant());
            ToInternal.Add(id.TypeId, toInternal);
            return id;
        }

        public static ForgeTypeId Custom { get; } = U(1);
        public static ForgeTypeId Meters { get; } = U(M);
        public static ForgeTypeId Centimeters { get; } = U(Cm);
        public static ForgeTypeId Millimeters { get; } = U(Mm);
        public static ForgeTypeId Feet { get; } = U(Ft);
        public static ForgeTypeId FeetFractionalInches { get; } = U(Ft);
        public static ForgeTypeId FractionalInches { get; } = U(In);
        public static ForgeTypeId Inches { get; } = U(In);
        public static ForgeTypeId Acres { get; } = U(43560 * Ft * Ft);
        public static ForgeTypeId Hectares { get; } = U(1e4 * M * M);
        public static ForgeTypeId MetersCentimeters { get; } = U(M);
        public static ForgeTypeId CubicYards { get; } = U(Yd * Yd * Yd);
        public static ForgeTypeId SquareFeet { get; } = U(Ft * Ft);
        public static ForgeTypeId SquareMeters { get; } = U(M * M);
        public static ForgeTypeId CubicFeet { get; } = U(Ft * Ft * Ft);
        public static ForgeTypeId CubicMeters { get; } = U(M * M * M);
        public static ForgeTypeId Degrees { get; } = U(Deg);
        public static ForgeTypeId DegreesMinutes { get; } = U(Deg);
        public static ForgeTypeId General { get; } = U(1);
        public static ForgeTypeId Fixed { get; } = U(1);
        public static ForgeTypeId Percentage { get; } = U(0.01);
        public static ForgeTypeId SquareInches { get; } = U(In * In);
        public static ForgeTypeId SquareCentimeters { get; } = U(Cm * Cm);
        public static ForgeTypeId SquareMillimeters { get; } = U(Mm * Mm);
        public static ForgeTypeId CubicInches { get; } = U(In * In * In);
        public static ForgeTypeId CubicCentimeters { get; } = U(Cm * Cm * Cm);
        public static ForgeTypeId CubicMillimeters { get; } = U(Mm * Mm * Mm);
        public static ForgeTypeId Liters { get; } = U(Ltr);
        public static ForgeTypeId UsGallons { get; } = U(Gal);
        public static ForgeTypeId KilogramsPerCubicMeter { get; } = U(Kg / (M * M * M));
        public static ForgeTypeId PoundsMassPerCubicFoot { get; } = U(Lbm / (Ft * Ft * Ft));
        public static ForgeTypeId PoundsMassPerCubicInch { get; } = U(Lbm / (In * In * In));
        public static ForgeTypeId BritishThermalUnits { get; } = U(Btu);
        public static ForgeTypeId Calories { get; } = U(Cal);
        public static ForgeTypeId Kilocalories { get; } = U(1e3 * Cal);
        public static ForgeTypeId Joules { get; } = U(J);
        public static ForgeTypeId KilowattHours { get; } = U(1e3 * W * Hr);
        public static ForgeTypeId Therms { get; } = U(105480400 * J);
        public static ForgeTypeId InchesOfWater60DegreesFahrenheitPer100Feet { get; } = U(InH2O / (100 * Ft));
        public static ForgeTypeId PascalsPerMeter { get; } = U(Pa / M);
        public static ForgeTypeId Watts { get; } = U(W);
        public static ForgeTypeId Kilowatts { get; } = U(1e3 * W);
        public static ForgeTypeId BritishThermalUnitsPerSecond { get; } = U(Btu / S);
        public static ForgeTypeId BritishThermalUnitsPerHour { get; } = U(Btu / Hr);
        public static ForgeTypeId CaloriesPerSecond { get; } = U(Cal / S);
        public static ForgeTypeId KilocaloriesPerSecond { get; } = U(1e3 * Cal / S);
        public static ForgeTypeId WattsPerSquareFoot { get; } = U(W / (Ft * Ft));
        public static ForgeTypeId WattsPerSquareMeter { get; } = U(W / (M * M));
        public static ForgeTypeId InchesOfWater60DegreesFahrenheit { get; } = U(InH2O);
        public static ForgeTypeId Pascals { get; } = U(Pa);
        public static ForgeTypeId Kilopascals { get; } = U(1e3 * Pa);
        public static ForgeTypeId Megapascals { get; } = U(1e6 * Pa);
        public static ForgeTypeId PoundsForcePerSquareInch { get; } = U(Lbf / (In * In));
        public static ForgeTypeId InchesOfMercury32DegreesFahrenheit { get; } = U(InHg);
        public static ForgeTypeId MillimetersOfMercury { get; } = U(133.322387415 * Pa);
        public static ForgeTypeId Atmospheres { get; } = U(101325 * Pa);
        public static ForgeTypeId Bars { get; } = U(1e5 * Pa);
        public static ForgeTypeId Fahrenheit { get; } = U(DF, 459.67 * DF);
        public static ForgeTypeId Celsius { get; } = U(K, 273.15);
        public static ForgeTypeId Kelvin { get; } = U(K);
        public static ForgeTypeId Rankine { get; } = U(DF);
        public static ForgeTypeId FeetPerMinute { get; } = U(Ft / Min);
        public static ForgeTypeId MetersPerSecond { get; } = U(M / S);
        public static ForgeTypeId CentimetersPerMinute { get; } = U(Cm / Min);
        public static ForgeTypeId CubicFeetPerMinute { get; } = U(Ft * Ft * Ft / Min);
        public static ForgeTypeId LitersPerSecond { get; } = U(Ltr / S);
        public static ForgeTypeId CubicMetersPerSecond { get; } = U(M * M * M / S);
        public static ForgeTypeId CubicMetersPerHour { get; } = U(M * M * M / Hr);
        public static ForgeTypeId UsGallonsPerMinute { get; } = U(Gal / Min);
        public static ForgeTypeId UsGallonsPerHour { get; } = U(Gal / Hr);
        public static ForgeTypeId Amperes { get; } = U(A);
        public static ForgeTypeId Kiloamperes { get; } = U(1e3 * A);
        public static ForgeTypeId Milliamperes { get; } = U(1e-3 * A);
        public static ForgeTypeId Volts { get; } = U(V);
        public static ForgeTypeId Kilovolts { get; } = U(1e3 * V);
        public static ForgeTypeId Millivolts { get; } = U(1e-3 * V);
        public static ForgeTypeId Hertz { get; } = U(1 / S);
        public static ForgeTypeId CyclesPerSecond { get; } = U(1 / S);
        public static ForgeTypeId Lux { get; } = U(Lm / (M * M));
        public static ForgeTypeId Footcandles { get; } = U(Lm / (Ft * Ft));
        public static ForgeTypeId Footlamberts { get; } = U(Cd / (Math.PI * Ft * Ft));
        public static ForgeTypeId CandelasPerSquareMeter { get; } = U(Cd / (M * M));
        public static ForgeTypeId Candelas { get; } = U(Cd);
        public static ForgeTypeId Lumens { get; } = U(Lm);
        public static ForgeTypeId VoltAmperes { get; } = U(V * A);
        public static ForgeTypeId KilovoltAmperes { get; } = U(1e3 * V * A);
        public static ForgeTypeId Horsepower { get; } = U(745.69987158227 * W);
        public static ForgeTypeId Newtons { get; } = U(N);
        public static ForgeTypeId Dekanewtons { get; } = U(10 * N);
        public static ForgeTypeId Kilonewtons { get; } = U(1e3 * N);
        public static ForgeTypeId Meganewtons { get; } = U(1e6 * N);
        public static ForgeTypeId Kips { get; } = U(Kip);
        public static ForgeTypeId KilogramsForce { get; } = U(Kgf);
        public static ForgeTypeId TonnesForce { get; } = U(1e3 * Kgf);
        public static ForgeTypeId PoundsForce { get; } = U(Lbf);
        public static ForgeTypeId NewtonsPerMeter { get; } = U(N / M);
        public static ForgeTypeId DekanewtonsPerMeter { get; } = U(10 * N / M);
        public static ForgeTypeId KilonewtonsPerMeter { get; } = U(1e3 * N / M);
        public static ForgeTypeId MeganewtonsPerMeter { get; } = U(1e6 * N / M);
        public static ForgeTypeId KipsPerFoot { get; } = U(Kip / Ft);
        public static ForgeTypeId KilogramsForcePerMeter { get; } = U(Kgf / M);
        public static ForgeTypeId TonnesForcePerMeter { get; } = U(1e3 * Kgf / M);
        public static ForgeTypeId PoundsForcePerFoot { get; } = U(Lbf / Ft);
        public static ForgeTypeId NewtonsPerSquareMeter { get; } = U(N / (M * M));
        public static ForgeTypeId DekanewtonsPerSquareMeter { get; } = U(10 * N / (M * M));
        public static ForgeTypeId KilonewtonsPerSquareMeter { get; } = U(1e3 * N / (M * M));
        public static ForgeTypeId MeganewtonsPerSquareMeter { get; } = U(1e6 * N / (M * M));
        public static ForgeTypeId KipsPerSquareFoot { get; } = U(Kip / (Ft * Ft));
        public static ForgeTypeId KilogramsForcePerSquareMeter { get; } = U(Kgf / (M * M));
        public static ForgeTypeId TonnesForcePerSquareMeter { get; } = U(1e3 * Kgf / (M * M));
        public static ForgeTypeId PoundsForcePerSquareFoot { get; } = U(Lbf / (Ft * Ft));
        public static ForgeTypeId NewtonMeters { get; } = U(N * M);
        public static ForgeTypeId DekanewtonMeters { get; } = U(10 * N * M);
        public static ForgeTypeId KilonewtonMeters { get; } = U(1e3 * N * M);
        public static ForgeTypeId MeganewtonMeters { get; } = U(1e6 * N * M);
        public static ForgeTypeId KipFeet { get; } = U(Kip * Ft);
        public static ForgeTypeId KilogramForceMeters { get; } = U(Kgf * M);
        public static ForgeTypeId TonneForceMeters { get; } = U(1e3 * Kgf * M);
        public static ForgeTypeId PoundForceFeet { get; } = U(Lbf * Ft);
        public static ForgeTypeId MetersPerKilonewton { get; } = U(M / (1e3 * N));
        public static ForgeTypeId FeetPerKip { get; } = U(Ft / Kip);
        public static ForgeTypeId SquareMetersPerKilonewton { get; } = U(M * M / (1e3 * N));
        public static ForgeTypeId SquareFeetPerKip { get; } = U(Ft * Ft / Kip);
        public static ForgeTypeId CubicMetersPerKilonewton { get; } = U(M * M * M / (1e3 * N));
        public static ForgeTypeId CubicFeetPerKip { get; } = U(Ft * Ft * Ft / Kip);
        public static ForgeTypeId InverseKilonewtons { get; } = U(1 / (1e3 * N));
        public static ForgeTypeId InverseKips { get; } = U(1 / Kip);
        public static ForgeTypeId FeetOfWater39_2DegreesFahrenheitPer100Feet { get; } = U(FtH2O / (100 * Ft));
        public static ForgeTypeId FeetOfWater39_2DegreesFahrenheit { get; } = U(FtH2O);
        public static ForgeTypeId PascalSeconds { get; } = U(Pa * S);
        public static ForgeTypeId PoundsMassPerFootSecond { get; } = U(Lbm / (Ft * S));
        public static ForgeTypeId Centipoises { get; } = U(1e-3 * Pa * S);
        public static ForgeTypeId FeetPerSecond { get; } = U(Ft / S);
        public static ForgeTypeId KipsPerSquareInch { get; } = U(Kip / (In * In));
        public static ForgeTypeId KilonewtonsPerCubicMeter { get; } = U(1e3 * N / (M * M * M));
        public static ForgeTypeId PoundsForcePerCubicFoot { get; } = U(Lbf / (Ft * Ft * Ft));
        public static ForgeTypeId KipsPerCubicInch { get; } = U(Kip / (In * In * In));
        public static ForgeTypeId InverseDegreesFahrenheit { get; } = U(1 / DF);
        public static ForgeTypeId InverseDegreesCelsius { get; } = U(1 / K);
        public static ForgeTypeId NewtonMetersPerMeter { get; } = U(N * M / M);
        public static ForgeTypeId DekanewtonMetersPerMeter { get; } = U(10 * N * M / M);
        public static ForgeTypeId KilonewtonMetersPerMeter { get; } = U(1e3 * N * M / M);
        public static ForgeTypeId MeganewtonMetersPerMeter { get; } = U(1e6 * N * M / M);
        public static ForgeTypeId KipFeetPerFoot { get; } = U(Kip * Ft / Ft);
        public static ForgeTypeId KilogramForceMetersPerMeter { get; } = U(Kgf * M / M);
        public static ForgeTypeId TonneForceMetersPerMeter { get; } = U(1e3 * Kgf * M / M);
        public static ForgeTypeId PoundForceFeetPerFoot { get; } = U(Lbf * Ft / Ft);
        public static ForgeTypeId PoundsMassPerFootHour { get; } = U(Lbm / (Ft * Hr));
        public static ForgeTypeId KipsPerInch { get; } = U(Kip / In);
        public static ForgeTypeId KipsPerCubicFoot { get; } = U(Kip / (Ft * Ft * Ft));
        public static ForgeTypeId KipFeetPerDegree { get; } = U(Kip * Ft / Deg);
        public static ForgeTypeId KilonewtonMetersPerDegree { get; } = U(1e3 * N * M / Deg);
        public static ForgeTypeId KipFeetPerDegreePerFoot { get; } = U(Kip * Ft / (Deg * Ft));
        public static ForgeTypeId KilonewtonMetersPerDegreePerMeter { get; } = U(1e3 * N * M / (Deg * M));
        public static ForgeTypeId WattsPerSquareMeterKelvin { get; } = U(W / (M * M * K));
        public static ForgeTypeId BritishThermalUnitsPerHourSquareFootDegreeFahrenheit { get; } = U(Btu / (Hr * Ft * Ft * DF));
        public static ForgeTypeId CubicFeetPerMinuteSquareFoot { get; } = U(Ft * Ft * Ft / (Min * Ft * Ft));
        public static ForgeTypeId LitersPerSecondSquareMeter { get; } = U(Ltr / (S * M * M));
        public static ForgeTypeId RatioTo10 { get; } = F(x => 10 / x);
        public static ForgeTypeId RatioTo12 { get; } = F(x => 12 / x);
        public static ForgeTypeId SlopeDegrees { get; } = F(x => Math.Tan(x * Deg));
        public static ForgeTypeId RiseDividedBy12Inches { get; } = F(x => x / 12);
        public static ForgeTypeId RiseDividedBy1Foot { get; } = F(x => x);
        public static ForgeTypeId RiseDividedBy1000Millimeters { get; } = F(x => x / 1000);
        public static ForgeTypeId WattsPerCubicFoot { get; } = U(W / (Ft * Ft * Ft));
        public static ForgeTypeId WattsPerCubicMeter { get; } = U(W / (M * M * M));
        public static ForgeTypeId BritishThermalUnitsPerHourSquareFoot { get; } = U(Btu / (Hr * Ft * Ft));
        public static ForgeTypeId BritishThermalUnitsPerHourCubicFoot { get; } = U(Btu / (Hr * Ft * Ft * Ft));
        public static ForgeTypeId TonsOfRefrigeration { get; } = U(TR);
        public static ForgeTypeId CubicFeetPerMinuteCubicFoot { get; } = U(Ft * Ft * Ft / (Min * Ft * Ft * Ft));
        public static ForgeTypeId LitersPerSecondCubicMeter { get; } = U(Ltr / (S * M * M * M));
        public static ForgeTypeId CubicFeetPerMinuteTonOfRefrigeration { get; } = U(Ft * Ft * Ft / (Min * TR));
        public static ForgeTypeId LitersPerSecondKilowatt { get; } = U(Ltr / (S * 1e3 * W));
        public static ForgeTypeId SquareFeetPerTonOfRefrigeration { get; } = U(Ft * Ft / TR);
        public static ForgeTypeId SquareMetersPerKilowatt { get; } = U(M * M / (1e3 * W));
        public static ForgeTypeId Currency { get; } = U(1);
        public static ForgeTypeId LumensPerWatt { get; } = U(Lm / W);
        public static ForgeTypeId SquareFeetPer1000BritishThermalUnitsPerHour { get; } = U(Ft * Ft / (1e3 * Btu / Hr));
        public static ForgeTypeId KilonewtonsPerSquareCentimeter { get; } = U(1e3 * N / (Cm * Cm));
        public static ForgeTypeId NewtonsPerSquareMillimeter { get; } = U(N / (Mm * Mm));
        public static ForgeTypeId KilonewtonsPerSquareMillimeter { get; } = U(1e3 * N / (Mm * Mm));
        public static ForgeTypeId RiseDividedBy120Inches { get; } = F(x => x / 120);
        public static ForgeTypeId OneToRatio { get; } = F(x => 1 / x);
        public static ForgeTypeId RiseDividedBy10Feet { get; } = F(x => x / 10);
        public static ForgeTypeId HourSquareFootDegreesFahrenheitPerBritishThermalUnit { get; } = U(Hr * Ft * Ft * DF / Btu);
        public static ForgeTypeId SquareMeterKelvinsPerWatt { get; } = U(M * M * K / W);
        public static ForgeTypeId BritishThermalUnitsPerDegreeFahrenheit { get; } = U(Btu / DF);
        public static ForgeTypeId JoulesPerKelvin { get; } = U(J / K);
        public static ForgeTypeId KilojoulesPerKelvin { get; } = U(1e3 * J / K);
        public static ForgeTypeId Kilograms { get; } = U(Kg);
        public static ForgeTypeId Tonnes { get; } = U(1e3 * Kg);
        public static ForgeTypeId PoundsMass { get; } = U(Lbm);
        public static ForgeTypeId MetersPerSecondSquared { get; } = U(M / (S * S));
        public static ForgeTypeId KilometersPerSecondSquared { get; } = U(1e3 * M / (S * S));
        public static ForgeTypeId InchesPerSecondSquared { get; } = U(In / (S * S));
        public static ForgeTypeId FeetPerSecondSquared { get; } = U(Ft / (S * S));
        public static ForgeTypeId MilesPerSecondSquared { get; } = U(Mi / (S * S));
        public static ForgeTypeId FeetToTheFourthPower { get; } = U(Pow(Ft, 4));
        public static ForgeTypeId InchesToTheFourthPower { get; } = U(Pow(In, 4));
        public static ForgeTypeId MillimetersToTheFourthPower { get; } = U(Pow(Mm, 4));
        public static ForgeTypeId CentimetersToTheFourthPower { get; } = U(Pow(Cm, 4));
        public static ForgeTypeId MetersToTheFourthPower { get; } = U(Pow(M, 4));
        public static ForgeTypeId FeetToTheSixthPower { get; } = U(Pow(Ft, 6));
        public static ForgeTypeId InchesToTheSixthPower { get; } = U(Pow(In, 6));
        public static ForgeTypeId MillimetersToTheSixthPower { get; } = U(Pow(Mm, 6));
        public static ForgeTypeId CentimetersToTheSixthPower { get; } = U(Pow(Cm, 6));
        public static ForgeTypeId MetersToTheSixthPower { get; } = U(Pow(M, 6));
        public static ForgeTypeId SquareFeetPerFoot { get; } = U(Ft * Ft / Ft);
        public static ForgeTypeId SquareInchesPerFoot { get; } = U(In * In / Ft);
        public static ForgeTypeId SquareMillimetersPerMeter { get; } = U(Mm * Mm / M);
        public static ForgeTypeId SquareCentimetersPerMeter { get; } = U(Cm * Cm / M);
        public static ForgeTypeId SquareMetersPerMeter { get; } = U(M * M / M);
        public static ForgeTypeId KilogramsPerMeter { get; } = U(Kg / M);
        public static ForgeTypeId PoundsMassPerFoot { get; } = U(Lbm / Ft);
        public static ForgeTypeId Radians { get; } = U(1);
        public static ForgeTypeId Gradians { get; } = U(Math.PI / 200);
        public static ForgeTypeId RadiansPerSecond { get; } = U(1 / S);
        public static ForgeTypeId Milliseconds { get; } = U(1e-3 * S);
        public static ForgeTypeId Seconds { get; } = U(S);
        public static ForgeTypeId Minutes { get; } = U(Min);
        public static ForgeTypeId Hours { get; } = U(Hr);
        public static ForgeTypeId KilometersPerHour { get; } = U(1e3 * M / Hr);
        public static ForgeTypeId MilesPerHour { get; } = U(Mi / Hr);
        public static ForgeTypeId Kilojoules { get; } = U(1e3 * J);
        public static ForgeTypeId KilogramsPerSquareMeter { get; } = U(Kg / (M * M));
        public static ForgeTypeId PoundsMassPerSquareFoot { get; } = U(Lbm / (Ft * Ft));
        public static ForgeTypeId WattsPerMeterKelvin { get; } = U(W / (M * K));
        public static ForgeTypeId JoulesPerGramDegreeCelsius { get; } = U(J / (Gram * K));
        public static ForgeTypeId JoulesPerGram { get; } = U(J / Gram);
        public static ForgeTypeId NanogramsPerPascalSecondSquareMeter { get; } = U(1e-12 * Kg / (Pa * S * M * M));
        public static ForgeTypeId OhmMeters { get; } = U(V / A * M);
        public static ForgeTypeId BritishThermalUnitsPerHourFootDegreeFahrenheit { get; } = U(Btu / (Hr * Ft * DF));
        public static ForgeTypeId BritishThermalUnitsPerPoundDegreeFahrenheit { get; } = U(Btu / (Lbm * DF));
        public static ForgeTypeId BritishThermalUnitsPerPound { get; } = U(Btu / Lbm);
        public static ForgeTypeId GrainsPerHourSquareFootInchMercury { get; } = U(Grain / (Hr * Ft * Ft * InHg));
        public static ForgeTypeId PerMille { get; } = U(1e-3);
        public static ForgeTypeId Decimeters { get; } = U(0.1 * M);
        public static ForgeTypeId JoulesPerKilogramDegreeCelsius { get; } = U(J / (Kg * K));
        public static ForgeTypeId MicrometersPerMeterDegreeCelsius { get; } = U(1e-6 / K);
        public static ForgeTypeId MicroinchesPerInchDegreeFahrenheit { get; } = U(1e-6 / DF);
        public static ForgeTypeId UsTonnesMass { get; } = U(2000 * Lbm);
        public static ForgeTypeId UsTonnesForce { get; } = U(2000 * Lbf);
        public static ForgeTypeId LitersPerMinute { get; } = U(Ltr / Min);
        public static ForgeTypeId FahrenheitInterval { get; } = U(DF);
        public static ForgeTypeId CelsiusInterval { get; } = U(K);
        public static ForgeTypeId KelvinInterval { get; } = U(K);
        public static ForgeTypeId RankineInterval { get; } = U(DF);
    }

    /// <summary>Conversion of values to the host's internal units.</summary>
    public static class UnitUtils
    {
        /// <summary>Converts a value given in <paramref name="unitTypeId"/> to internal units; an unknown unit throws.</summary>
        public static double ConvertToInternalUnits(double value, ForgeTypeId unitTypeId)
        {
            if (unitTypeId is null) throw new ArgumentNullException(nameof(unitTypeId));
            if (!UnitTypeId.ToInternal.TryGetValue(unitTypeId.TypeId, out var toInternal))
                throw new ArgumentException($"'{unitTypeId.TypeId}' is not a known unit.", nameof(unitTypeId));
            return toInternal(value);
        }
    }
}
