/*
 * Fills the unit names and a complete from-to factor table for six speed units in the
 * InitializeValues override, and leaves the conversion work to the ConvertBase parent; DisableItem
 * keeps every listed unit available.
 */
using System;
using System.Collections.Generic;
using WelteTix.Commands.Convert.Attributes;
using WelteTix.Commands.Convert.Interfaces;

namespace WelteTix.Commands
{
    /// <summary>
    /// The attribute carries the display name and the command string for this converter.
    /// </summary>
    [ConvertCommand(Name = "Speed", Command = "ConvertSpeed")]
    public class ConvertSpeed : Convert.ConvertBase, IMellanixCommand, IConvertCommand
    {
        public ConvertSpeed()
        {
            
        }

        /// <summary>
        /// Unit names and ratio keys must match character for character, because each key is the
        /// source name followed directly by the target name, with no separator.
        /// </summary>
        protected override void InitializeValues()
        {
            
            _unitsNames = new List<string>()
                                {
                                    "Meters/second",
                                    "Kilometers/hour",
                                    "Feet/second",
                                    "Miles/hour",
                                    "Knots",
                                    "Machs"
                                };
            // Each value converts one source unit into the target unit, so 1 meter/second is 3.6
            // kilometers/hour, and every same-unit pair is 1. Six units give 36 keys, so adding a
            // seventh unit needs one name plus 13 new keys.
            _UnitsRatio.Add("Meters/secondMeters/second", (double)1.000000000);
            _UnitsRatio.Add("Meters/secondKilometers/hour", (double)3.600000000);
            _UnitsRatio.Add("Meters/secondFeet/second", (double)3.280839895);
            _UnitsRatio.Add("Meters/secondMiles/hour", (double)2.236936292);
            _UnitsRatio.Add("Meters/secondKnots", (double)1.943844492);
            _UnitsRatio.Add("Meters/secondMachs", (double)0.002938670);

            _UnitsRatio.Add("Kilometers/hourMeters/second", (double)0.277777778);
            _UnitsRatio.Add("Kilometers/hourKilometers/hour", (double)1.000000000);
            _UnitsRatio.Add("Kilometers/hourFeet/second", (double)0.911344415);
            _UnitsRatio.Add("Kilometers/hourMiles/hour", (double)0.621371192);
            _UnitsRatio.Add("Kilometers/hourKnots", (double)0.539956803);
            _UnitsRatio.Add("Kilometers/hourMachs", (double)0.000816297);

            _UnitsRatio.Add("Feet/secondMeters/second", (double)0.304800000);
            _UnitsRatio.Add("Feet/secondKilometers/hour", (double)1.097280000);
            _UnitsRatio.Add("Feet/secondFeet/second", (double)1.000000000);
            _UnitsRatio.Add("Feet/secondMiles/hour", (double)0.681818182);
            _UnitsRatio.Add("Feet/secondKnots", (double)0.592483801);
            _UnitsRatio.Add("Feet/secondMachs", (double)0.000895707);

            _UnitsRatio.Add("Miles/hourMeters/second", (double)0.447040000);
            _UnitsRatio.Add("Miles/hourKilometers/hour", (double)1.609344000);
            _UnitsRatio.Add("Miles/hourFeet/second", (double)1.466666667);
            _UnitsRatio.Add("Miles/hourMiles/hour", (double)1.000000000);
            _UnitsRatio.Add("Miles/hourKnots", (double)0.868976242);
            _UnitsRatio.Add("Miles/hourMachs", (double)0.001313703);

            _UnitsRatio.Add("KnotsMeters/second", (double)0.514444444);
            _UnitsRatio.Add("KnotsKilometers/hour", (double)1.852000000);
            _UnitsRatio.Add("KnotsFeet/second", (double)1.687809857);
            _UnitsRatio.Add("KnotsMiles/hour", (double)1.150779448);
            _UnitsRatio.Add("KnotsKnots", (double)1.000000000);
            _UnitsRatio.Add("KnotsMachs", (double)0.001511782);

            // The Mach rows take one Mach as 340.29 meters/second, and the other Mach entries
            // follow from it: 340.29 × 3.6 = 1225.044 kilometers/hour, and 1 / 340.29 ≈ 0.00293867
            // for the reverse row above.
            _UnitsRatio.Add("MachsMeters/second", (double)340.290000000);
            _UnitsRatio.Add("MachsKilometers/hour", (double)1225.044000000);
            _UnitsRatio.Add("MachsFeet/second", (double)1116.437007874);
            _UnitsRatio.Add("MachsMiles/hour", (double)761.207050823);
            _UnitsRatio.Add("MachsKnots", (double)661.470842333);
            _UnitsRatio.Add("MachsMachs", (double)1.000000000);

        }

        /// <summary>
        /// Returns false for any item, so none of the six units is ever disabled.
        /// </summary>
        public bool DisableItem(string item)
        {
            return false;
        }
    }
}
