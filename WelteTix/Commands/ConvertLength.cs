/*
 * Supplies the data for a length conversion: twelve unit names and a ratio for every ordered pair
 * of them, written into _unitsNames and _UnitsRatio, which this class uses but does not declare.
 * The work happens in the InitializeValues override. When that runs, and how the table is used to
 * turn input into output, is left to code outside this file. Each ratio is the number of target
 * units in one source unit. Most values follow from 25.4 millimeters per inch, 12 inches per foot,
 * 3 feet per yard, 5280 feet per statute mile and fixed meter lengths for the three astronomical
 * units. DisableItem, the one IMellanixCommand member here, never disables anything.
 */
using System.Collections.Generic;

using System.Windows.Forms;
using WelteTix.Commands.Convert.Interfaces;
using WelteTix.Commands.Convert.Attributes;
using WelteTix.Commands.Convert;
namespace WelteTix.Commands
{
     /// <summary>
     /// The attribute tags the class with a display name and a command string, and the command
     /// string is spelled the same as the class name.
     /// </summary>
     [ConvertCommand(Name = "Length", Command = "ConvertLength")]
    public class ConvertLength : ConvertBase, IMellanixCommand, IConvertCommand
    {
        /// <summary>
        /// The constructor only calls the base constructor, so the unit list and ratio table are
        /// not filled here but in InitializeValues.
        /// </summary>
        public ConvertLength()
            : base()
        {
        }

        #region initialization
        /// <summary>
        /// Fills the unit list and the pairwise ratio table. Every pair of the twelve names in
        /// _unitsNames has an entry, 144 in all, each read as "target units per one source unit".
        /// </summary>
        protected override void InitializeValues()
        {
            // These strings are also the key parts below, character for character, spaces
            // included. Renaming or adding a unit means changing this list and every key that
            // contains it.
            _unitsNames = new List<string>() { "Millimeters", "Centimeters", "Decimeters", "Meters", "Kilometers", "Inches", "Feet", "Yards", "Statute Miles", "Astronomical Units", "Light Years", "Parsecs" };

            #region INCHES
            // A key is the source name followed directly by the target name, with no separator, so
            // "InchesFeet" converts inches into feet. Converting n source units gives n times the
            // ratio.
            _UnitsRatio.Add("InchesInches", 1.0);
            // Reverse pairs are reciprocals: this is 1/12, matching "FeetInches" = 12. Keep both
            // directions in step when changing a value.
            _UnitsRatio.Add("InchesFeet", 0.083333333333333329);
            // 1/36, the reciprocal of "YardsInches" = 36.
            _UnitsRatio.Add("InchesYards", 0.027777777777777776);
            // 1/63360, because a statute mile is 5280 feet × 12 = 63360 inches.
            _UnitsRatio.Add("InchesStatute Miles", 0.000015782828282828283);
            // Example: 3 inches × 25.4 = 76.2 millimeters.
            _UnitsRatio.Add("InchesMillimeters", 25.4);
            _UnitsRatio.Add("InchesCentimeters", 2.54);
            _UnitsRatio.Add("InchesDecimeters", 0.254);
            _UnitsRatio.Add("InchesMeters", 0.0254);
            // 0.0254 meters per inch divided by 1000. The trailing 7s come from the double nearest
            // 2.54e-5, not from a different ratio.
            _UnitsRatio.Add("InchesKilometers", 0.000025399999999999997);
            // The inch's 0.0254 meters times the meters-to-astronomical-units ratio: 0.0254 ×
            // 6.684587123e-12 ≈ 1.697885129242e-13.
            _UnitsRatio.Add("InchesAstronomical Units", 0.0000000000001697885129242);
            _UnitsRatio.Add("InchesLight Years", 0.00000000000000000268662100978);
            _UnitsRatio.Add("InchesParsecs", 0.000000000000000000823157964552);
            #endregion

            #region FEET
            // The reverse of "InchesFeet", so 2 feet × 12 = 24 inches.
            _UnitsRatio.Add("FeetInches", 12.0);
            _UnitsRatio.Add("FeetFeet", 1.0);
            _UnitsRatio.Add("FeetYards", 0.33333333333333337);
            // 1/5280, the reciprocal of "Statute MilesFeet".
            _UnitsRatio.Add("FeetStatute Miles", 0.0001893939393939394);
            // 12 × 25.4 = 304.8, so the metric feet values are twelve times the inch values.
            _UnitsRatio.Add("FeetMillimeters", 304.8);
            _UnitsRatio.Add("FeetCentimeters", 30.48);
            _UnitsRatio.Add("FeetDecimeters", 3.048);
            _UnitsRatio.Add("FeetMeters", 0.30480000000000002);
            _UnitsRatio.Add("FeetKilometers", 0.00030480000000000004);
            // Twelve times "InchesAstronomical Units": 12 × 1.697885129242e-13 =
            // 2.0374621550904e-12.
            _UnitsRatio.Add("FeetAstronomical Units", 0.0000000000020374621550904);
            _UnitsRatio.Add("FeetLight Years", 0.000000000000000032239452117360005);
            _UnitsRatio.Add("FeetParsecs", 0.000000000000000009877895574624002);
            #endregion

            #region YARDS
            _UnitsRatio.Add("YardsInches", 36.0);
            _UnitsRatio.Add("YardsFeet", 3.0);
            _UnitsRatio.Add("YardsYards", 1.0);
            // 1/1760, the reciprocal of "Statute MilesYards".
            _UnitsRatio.Add("YardsStatute Miles", 0.0005681818181818182);
            // 3 × 304.8 = 914.4 millimeters per yard.
            _UnitsRatio.Add("YardsMillimeters", 914.4);
            _UnitsRatio.Add("YardsCentimeters", 91.44);
            _UnitsRatio.Add("YardsDecimeters", 9.144);
            // Example: 2 yards × 0.9144 = 1.8288 meters.
            _UnitsRatio.Add("YardsMeters", 0.9144);
            _UnitsRatio.Add("YardsKilometers", 0.0009144);
            // Three times "FeetAstronomical Units": 3 × 2.0374621550904e-12 = 6.1123864652712e-12.
            _UnitsRatio.Add("YardsAstronomical Units", 0.0000000000061123864652712);
            _UnitsRatio.Add("YardsLight Years", 0.00000000000000009671835635208);
            _UnitsRatio.Add("YardsParsecs", 0.000000000000000029633686723872);
            #endregion

            #region STATUTE MILES
            // 5280 × 12 = 63360. The stored double sits a hair above that.
            _UnitsRatio.Add("Statute MilesInches", 63360.00000000001);
            _UnitsRatio.Add("Statute MilesFeet", 5280.0);
            _UnitsRatio.Add("Statute MilesYards", 1760.0);
            _UnitsRatio.Add("Statute MilesStatute Miles", 1.0);
            // The metric mile values below are this number shifted by powers of ten, down to
            // 1.6093440058 kilometers.
            _UnitsRatio.Add("Statute MilesMillimeters", 1609344.0058);
            _UnitsRatio.Add("Statute MilesCentimeters", 160934.40058);
            _UnitsRatio.Add("Statute MilesDecimeters", 16093.440058);
            _UnitsRatio.Add("Statute MilesMeters", 1609.3440058);
            _UnitsRatio.Add("Statute MilesKilometers", 1.6093440058);
            // About 1609.3440058 meters × 6.684587123e-12 ≈ 1.07578e-8 astronomical units.
            _UnitsRatio.Add("Statute MilesAstronomical Units", 0.000000010757800217647919);
            _UnitsRatio.Add("Statute MilesLight Years", 0.0000000000001702243077931412);
            _UnitsRatio.Add("Statute MilesParsecs", 0.00000000000005215528882197993);
            #endregion

            #region MILLIMETERS
            // 1/25.4, the reciprocal of "InchesMillimeters".
            _UnitsRatio.Add("MillimetersInches", 0.03937007874015748);
            _UnitsRatio.Add("MillimetersFeet", 0.0032808398950131233);
            _UnitsRatio.Add("MillimetersYards", 0.0010936132983377078);
            // About 1/1609344, the millimeters in a statute mile.
            _UnitsRatio.Add("MillimetersStatute Miles", 0.000000621371192237334);
            _UnitsRatio.Add("MillimetersMillimeters", 1.0);
            // 0.10000000000000001 is the nearest double to 0.1 written out in full, so it equals
            // the plain literal 0.1.
            _UnitsRatio.Add("MillimetersCentimeters", 0.10000000000000001);
            // Metric pairs differ by powers of ten: millimeters to decimeters divides by 100, to
            // meters by 1000.
            _UnitsRatio.Add("MillimetersDecimeters", 0.01);
            _UnitsRatio.Add("MillimetersMeters", 0.001);
            _UnitsRatio.Add("MillimetersKilometers", 0.000001);
            // The meters-to-astronomical-units ratio divided by 1000: same digits, three places
            // lower.
            _UnitsRatio.Add("MillimetersAstronomical Units", 0.000000000000006684587123);
            _UnitsRatio.Add("MillimetersLight Years", 0.0000000000000000001057724807);
            _UnitsRatio.Add("MillimetersParsecs", 0.00000000000000000003240779388);
            #endregion

            #region CENTIMETERS
            // Each centimeter value is ten times the matching millimeter value, e.g. 10 ×
            // 0.03937007874015748 = 0.3937007874015748 inches.
            _UnitsRatio.Add("CentimetersInches", 0.3937007874015748);
            _UnitsRatio.Add("CentimetersFeet", 0.03280839895013123);
            _UnitsRatio.Add("CentimetersYards", 0.010936132983377079);
            _UnitsRatio.Add("CentimetersStatute Miles", 0.000006213711922373339);
            // The reverse of "MillimetersCentimeters".
            _UnitsRatio.Add("CentimetersMillimeters", 10.0);
            _UnitsRatio.Add("CentimetersCentimeters", 1.0);
            _UnitsRatio.Add("CentimetersDecimeters", 0.10000000000000001);
            _UnitsRatio.Add("CentimetersMeters", 0.01);
            _UnitsRatio.Add("CentimetersKilometers", 0.00001);
            _UnitsRatio.Add("CentimetersAstronomical Units", 0.00000000000006684587123);
            _UnitsRatio.Add("CentimetersLight Years", 0.000000000000000001057724807);
            _UnitsRatio.Add("CentimetersParsecs", 0.0000000000000000003240779388);
            #endregion

            #region DECIMETERS
            // Decimeter values are ten times the centimeter values, e.g. 3.937007874015748 inches
            // per decimeter.
            _UnitsRatio.Add("DecimetersInches", 3.937007874015748);
            _UnitsRatio.Add("DecimetersFeet", 0.3280839895013123);
            _UnitsRatio.Add("DecimetersYards", 0.1093613298337708);
            _UnitsRatio.Add("DecimetersStatute Miles", 0.00006213711922373339);
            // 100 millimeters per decimeter, the reverse of "MillimetersDecimeters" = 0.01.
            _UnitsRatio.Add("DecimetersMillimeters", 100.0);
            _UnitsRatio.Add("DecimetersCentimeters", 10.0);
            _UnitsRatio.Add("DecimetersDecimeters", 1.0);
            _UnitsRatio.Add("DecimetersMeters", 0.10000000000000001);
            _UnitsRatio.Add("DecimetersKilometers", 0.0001);
            _UnitsRatio.Add("DecimetersAstronomical Units", 0.0000000000006684587123);
            _UnitsRatio.Add("DecimetersLight Years", 0.000000000000000010577248070000001);
            _UnitsRatio.Add("DecimetersParsecs", 0.0000000000000000032407793880000005);
            #endregion

            #region METERS
            // 1/0.0254 = 39.37007874015748 inches per meter.
            _UnitsRatio.Add("MetersInches", 39.37007874015748);
            _UnitsRatio.Add("MetersFeet", 3.280839895013123);
            _UnitsRatio.Add("MetersYards", 1.0936132983377078);
            // About 1/1609.344, the reciprocal of the meters in a statute mile.
            _UnitsRatio.Add("MetersStatute Miles", 0.0006213711922373339);
            _UnitsRatio.Add("MetersMillimeters", 1000.0);
            _UnitsRatio.Add("MetersCentimeters", 100.0);
            _UnitsRatio.Add("MetersDecimeters", 10.0);
            // Same-unit pairs are present with ratio 1.0, so picking the same unit twice still has
            // an entry and returns the input value.
            _UnitsRatio.Add("MetersMeters", 1.0);
            _UnitsRatio.Add("MetersKilometers", 0.001);
            // About 1/149597870691, the reciprocal of "Astronomical UnitsMeters".
            _UnitsRatio.Add("MetersAstronomical Units", 0.000000000006684587123);
            // About 1/9454254955488000, the reciprocal of "Light YearsMeters".
            _UnitsRatio.Add("MetersLight Years", 0.0000000000000001057724807);
            // Roughly 1/30856774878504976, the reciprocal of "ParsecsMeters". The far-distance
            // values for meters, centimeters and millimeters share these digits, shifted by powers
            // of ten.
            _UnitsRatio.Add("MetersParsecs", 0.00000000000000003240779388);
            #endregion

            #region KILOMETERS
            // Example: 10 kilometers × 0.621371192237334 ≈ 6.2137 statute miles.
            _UnitsRatio.Add("KilometersInches", 39370.078740157485);
            // Kilometer values are 1000 times the meter values, e.g. 1000 × 3.280839895013123
            // feet.
            _UnitsRatio.Add("KilometersFeet", 3280.839895013123);
            _UnitsRatio.Add("KilometersYards", 1093.6132983377079);
            _UnitsRatio.Add("KilometersStatute Miles", 0.621371192237334);
            _UnitsRatio.Add("KilometersMillimeters", 1000000.0);
            _UnitsRatio.Add("KilometersCentimeters", 100000.0);
            _UnitsRatio.Add("KilometersDecimeters", 10000.0);
            _UnitsRatio.Add("KilometersMeters", 1000.0);
            _UnitsRatio.Add("KilometersKilometers", 1.0);
            // 1000 × 6.684587123e-12, the meters ratio scaled up.
            _UnitsRatio.Add("KilometersAstronomical Units", 0.000000006684587123);
            _UnitsRatio.Add("KilometersLight Years", 0.0000000000001057724807);
            _UnitsRatio.Add("KilometersParsecs", 0.000000000000032407793880000004);
            #endregion
            #region ASTRONOMICAL UNITS
            // These follow from 149597870691 meters per astronomical unit, e.g. 149597870691 /
            // 0.0254 ≈ 5889679948464.566 inches.
            _UnitsRatio.Add("Astronomical UnitsInches", 5889679948464.566);
            // The inch value divided by 12: 5889679948464.566 / 12 ≈ 490806662372.047 feet.
            _UnitsRatio.Add("Astronomical UnitsFeet", 490806662372.04724);
            _UnitsRatio.Add("Astronomical UnitsYards", 163602220790.68243);
            // About 149597870691 / 1609.344 ≈ 92955807.27 statute miles.
            _UnitsRatio.Add("Astronomical UnitsStatute Miles", 92955807.26743318);
            // The millimeter to kilometer values below are 149597870691 meters shifted by powers
            // of ten.
            _UnitsRatio.Add("Astronomical UnitsMillimeters", 149597870691000.0);
            _UnitsRatio.Add("Astronomical UnitsCentimeters", 14959787069100.0);
            _UnitsRatio.Add("Astronomical UnitsDecimeters", 1495978706910.0);
            _UnitsRatio.Add("Astronomical UnitsMeters", 149597870691.0);
            _UnitsRatio.Add("Astronomical UnitsKilometers", 149597870.691);
            _UnitsRatio.Add("Astronomical UnitsAstronomical Units", 1.0);
            // These two ratios carry only five and four significant digits, so results from
            // astronomical units to light years or parsecs are rounded to that.
            _UnitsRatio.Add("Astronomical UnitsLight Years", 0.000015823);
            _UnitsRatio.Add("Astronomical UnitsParsecs", 0.000004848);
            #endregion
            #region LIGHT YEARS
            // About 9454254955488000 meters / 0.0254 ≈ 3.722e17 inches per light year.
            _UnitsRatio.Add("Light YearsInches", 372214762027086600.0);
            _UnitsRatio.Add("Light YearsFeet", 31017896835590548.0);
            _UnitsRatio.Add("Light YearsYards", 10339298945196850.0);
            // The reverse of "Statute MilesLight Years", about 5.8746e12 statute miles.
            _UnitsRatio.Add("Light YearsStatute Miles", 5874601673407.301);
            // From here on values reach about 3e19, beyond the range of long (about 9.2e18), so
            // they must stay double. A double keeps only about 15 to 17 significant digits, so the
            // trailing zeros are not exact.
            _UnitsRatio.Add("Light YearsMillimeters", 9454254955488000000.0);
            _UnitsRatio.Add("Light YearsCentimeters", 945425495548800000.0);
            _UnitsRatio.Add("Light YearsDecimeters", 94542549554880000.0);
            _UnitsRatio.Add("Light YearsMeters", 9454254955488000.0);
            // 9454254955488000 meters / 1000 = 9454254955488 kilometers.
            _UnitsRatio.Add("Light YearsKilometers", 9454254955488.0);
            // About 9454254955488000 / 149597870691 ≈ 63197.79. Its reciprocal, about 1.5823e-5,
            // is the shorter "Astronomical UnitsLight Years" value.
            _UnitsRatio.Add("Light YearsAstronomical Units", 63197.7909299);
            _UnitsRatio.Add("Light YearsLight Years", 1.0);
            // The reciprocal of "ParsecsLight Years": 3.263797626 × 0.306391546 ≈ 1.
            _UnitsRatio.Add("Light YearsParsecs", 0.306391546);
            #endregion
            #region PARSECS
            // About 30856774878504976 meters / 0.0254 ≈ 1.2148e18 inches per parsec.
            _UnitsRatio.Add("ParsecsInches", 1214833656634054100.0);
            _UnitsRatio.Add("ParsecsFeet", 101236138052837840.0);
            _UnitsRatio.Add("ParsecsYards", 33745379350945948.0);
            // About 30856774878504976 / 1609.344 ≈ 1.9174e13 statute miles.
            _UnitsRatio.Add("ParsecsStatute Miles", 19173510994855.652);
            _UnitsRatio.Add("ParsecsMillimeters", 30856774878504976000.0);
            _UnitsRatio.Add("ParsecsCentimeters", 3085677487850497500.0);
            _UnitsRatio.Add("ParsecsDecimeters", 308567748785049700.0);
            // The meter length of a parsec that the other metric parsec values scale by powers of
            // ten.
            _UnitsRatio.Add("ParsecsMeters", 30856774878504976.0);
            _UnitsRatio.Add("ParsecsKilometers", 30856774878504.977);
            // Example: 0.5 parsecs × 206264.8 = 103132.4 astronomical units.
            _UnitsRatio.Add("ParsecsAstronomical Units", 206264.8);
            // The reverse of "Light YearsParsecs", so 2 parsecs × 3.263797626 ≈ 6.5276 light
            // years.
            _UnitsRatio.Add("ParsecsLight Years", 3.263797626);
            _UnitsRatio.Add("ParsecsParsecs", 1.0);
            #endregion
        }
        #endregion
        #region interface implementation IMellanixCommand
        /// <summary>
        /// Always false: no item is disabled for this command, whatever text is passed.
        /// </summary>
        public bool DisableItem(string item)
        {
            // The item argument is not read.
            return false;
        }
        #endregion

    }
}
