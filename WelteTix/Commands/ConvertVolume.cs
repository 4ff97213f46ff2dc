/*
 * Volume converter, registered by its attribute under the name "Volume" and the command
 * "ConvertVolume". It only supplies the unit names and the ratio table, and ConvertBase.Execute
 * multiplies the input by the looked-up ratio. Each ratio converts the first unit of its key into
 * the second, so every same-unit pair is 1. The table counts 16 ounces to a pint, 2 pints to a
 * quart and 4 quarts to a US gallon.
 */
using System.Collections.Generic;
using WelteTix.Commands.Convert;
using WelteTix.Commands.Convert.Interfaces;
using WelteTix.Commands.Convert.Attributes;
using WelteTix.Settings;

namespace WelteTix.Commands
{
    [ConvertCommand(Name = "Volume", Command = "ConvertVolume")]
    public class ConvertVolume : ConvertBase, IMellanixCommand, IConvertCommand
    {
        /// <summary>
        /// Empty because the table is filled in InitializeValues, which the base constructor calls.
        /// </summary>
        public ConvertVolume()
        {
        }

        protected override void InitializeValues()
        {
            // A ratio key is two of these names joined, so any spelling change here must also be
            // made in the keys below, including the space in "US Gallons".
            _unitsNames = new List<string>() { "Milliliters", "Liters", "Decaliters", "Ounces", "Pints", "Quarts", "US Gallons" };
            // Dictionary.Add throws ArgumentException on a duplicate key, so each pair can be
            // registered only once. For example, 3 Ounces to Pints gives 3 × 0.0625 = 0.1875.
            _UnitsRatio.Add("OuncesOunces", 1);
            _UnitsRatio.Add("OuncesPints", 0.06250000000105668);
            _UnitsRatio.Add("OuncesQuarts", 0.03125000000052834);
            _UnitsRatio.Add("OuncesUS Gallons", 0.007812500000132085);
            _UnitsRatio.Add("OuncesMilliliters", 29.573529563);
            _UnitsRatio.Add("OuncesLiters", 0.029573529563000002);
            _UnitsRatio.Add("OuncesDecaliters", 0.0029573529563);
            _UnitsRatio.Add("PintsOunces", 16);
            _UnitsRatio.Add("PintsPints", 1);
            _UnitsRatio.Add("PintsQuarts", 0.5);
            _UnitsRatio.Add("PintsUS Gallons", 0.125);
            // The metric targets step by tens, so each liter ratio is the milliliter ratio divided
            // by 1000 and each decaliter ratio is divided by 10000.
            _UnitsRatio.Add("PintsMilliliters", 473.17647300000004);
            _UnitsRatio.Add("PintsLiters", 0.473176473);
            _UnitsRatio.Add("PintsDecaliters", 0.0473176473);
            _UnitsRatio.Add("QuartsOunces", 32);
            _UnitsRatio.Add("QuartsPints", 2);
            _UnitsRatio.Add("QuartsQuarts", 1);
            _UnitsRatio.Add("QuartsUS Gallons", 0.25);
            _UnitsRatio.Add("QuartsMilliliters", 946.3529460000001);
            _UnitsRatio.Add("QuartsLiters", 0.946352946);
            _UnitsRatio.Add("QuartsDecaliters", 0.0946352946);
            _UnitsRatio.Add("US GallonsOunces", 128);
            _UnitsRatio.Add("US GallonsPints", 8);
            _UnitsRatio.Add("US GallonsQuarts", 4);
            _UnitsRatio.Add("US GallonsUS Gallons", 1);
            // Example: 2 US Gallons to Liters gives 2 × 3.785411784 = 7.570823568.
            _UnitsRatio.Add("US GallonsMilliliters", 3785.4117840000004);
            _UnitsRatio.Add("US GallonsLiters", 3.785411784);
            _UnitsRatio.Add("US GallonsDecaliters", 0.3785411784);
            // The metric-to-US rows are the reciprocals of the rows above. For example, 1 /
            // 29.573529563 ≈ 0.0338140227 for Milliliters to Ounces.
            _UnitsRatio.Add("MillilitersOunces", 0.0338140227012713);
            _UnitsRatio.Add("MillilitersPints", 0.002113376418865187);
            _UnitsRatio.Add("MillilitersQuarts", 0.0010566882094325935);
            _UnitsRatio.Add("MillilitersUS Gallons", 0.0002641720523581484);
            _UnitsRatio.Add("MillilitersMilliliters", 1);
            _UnitsRatio.Add("MillilitersLiters", 0.001);
            _UnitsRatio.Add("MillilitersDecaliters", 0.0001);
            _UnitsRatio.Add("LitersOunces", 33.814022701271305);
            _UnitsRatio.Add("LitersPints", 2.113376418865187);
            _UnitsRatio.Add("LitersQuarts", 1.0566882094325936);
            _UnitsRatio.Add("LitersUS Gallons", 0.2641720523581484);
            _UnitsRatio.Add("LitersMilliliters", 1000);
            _UnitsRatio.Add("LitersLiters", 1);
            _UnitsRatio.Add("LitersDecaliters", 0.1);
            _UnitsRatio.Add("DecalitersOunces", 338.14022701271307);
            _UnitsRatio.Add("DecalitersPints", 21.13376418865187);
            _UnitsRatio.Add("DecalitersQuarts", 10.566882094325935);
            _UnitsRatio.Add("DecalitersUS Gallons", 2.641720523581484);
            _UnitsRatio.Add("DecalitersMilliliters", 10000);
            _UnitsRatio.Add("DecalitersDeciliters", 100);
            _UnitsRatio.Add("DecalitersLiters", 10);
            _UnitsRatio.Add("DecalitersDecaliters", 1);
        }

        /// <summary>
        /// Always false, so every unit item is reported as enabled.
        /// </summary>
        public bool DisableItem(string item)
        {
            return false;
        }
    }
}
