/*
 * Supplies weight ratios for the shared unit converter. InitializeValues fills the inherited name
 * list and ratio table, and ConvertToUnit then multiplies by the matching ratio. "Tons" here is
 * the 2000-pound ton, and "Metric Tons" is 1000 kilograms.
 */
using WelteTix.Commands.Convert.Attributes;
using WelteTix.Commands.Convert.Interfaces;

namespace WelteTix.Commands.Convert
{
    [ConvertCommand(Name = "Weight", Command = "ConvertWeight")]
    public class ConvertWeight : ConvertBase, IMellanixCommand, IConvertCommand
    {
        public ConvertWeight()
        {
        }

        #region Protected Methods

        /// <summary>
        /// Each ratio key must match the concatenation ConvertToUnit builds, so a space inside a
        /// name such as "Metric Tons" is part of the key. Dictionary.Add throws on a duplicate key,
        /// so running this twice against the same table would fail.
        /// </summary>
        protected override void InitializeValues()
        {
            //Ounce, Pound, Ton, Milligram, Gram, Kilogram, Metric Ton
            _unitsNames.Add("Ounces");
            _unitsNames.Add("Pounds");
            _unitsNames.Add("Tons");
            _unitsNames.Add("Milligrams");
            _unitsNames.Add("Grams");
            _unitsNames.Add("Kilograms");
            _unitsNames.Add("Metric Tons");

            //Do not need to cover all the scenarios but do so to make it general
            //Ounce
            _UnitsRatio.Add("OuncesOunces", 1.0);
            // A ratio is how many target units one source unit makes: 32 ounces × 0.0625 = 2
            // pounds.
            _UnitsRatio.Add("OuncesPounds", 0.0625);
            _UnitsRatio.Add("OuncesTons", 0.00003125);
            // One ounce is 1/16 of 453.59237 g, which is 28.349523125 g or 28349.523125 mg.
            _UnitsRatio.Add("OuncesMilligrams", 28349.523125);
            _UnitsRatio.Add("OuncesGrams", 28.349523125);
            _UnitsRatio.Add("OuncesKilograms", 0.028349523125);
            _UnitsRatio.Add("OuncesMetric Tons", 0.000028349523125);

            // These pound rows are the inverses of the ounce rows, e.g. 1 ÷ 0.0625 = 16.
            _UnitsRatio.Add("PoundsOunces", 16.0);
            // The int literal 1 is widened to the double 1.0 the table holds.
            _UnitsRatio.Add("PoundsPounds", 1);
            _UnitsRatio.Add("PoundsTons", 0.0005);
            _UnitsRatio.Add("PoundsMilligrams", 453592.37);
            _UnitsRatio.Add("PoundsGrams", 453.59237);
            _UnitsRatio.Add("PoundsKilograms", 0.45359237);
            _UnitsRatio.Add("PoundsMetric Tons", 0.00045359237);

            // 2000 pounds × 16 ounces = 32000 ounces.
            _UnitsRatio.Add("TonsOunces", 32000.0);
            _UnitsRatio.Add("TonsPounds", 2000.0);
            _UnitsRatio.Add("TonsTons", 1);
            // 2000 × 453592.37 mg = 907184740 mg.
            _UnitsRatio.Add("TonsMilligrams", 907184740.0);
            _UnitsRatio.Add("TonsGrams", 907184.74);
            _UnitsRatio.Add("TonsKilograms", 907.18474);
            _UnitsRatio.Add("TonsMetric Tons", 0.90718474);

            //Milligram
            _UnitsRatio.Add("MilligramsOunces", 0.000035273961949580415);
            _UnitsRatio.Add("MilligramsPounds", 0.000002204622621848776);
            _UnitsRatio.Add("MilligramsTons", 0.000000001102311310924388);
            _UnitsRatio.Add("MilligramsMilligrams", 1.0);
            _UnitsRatio.Add("MilligramsGrams", 0.001);
            _UnitsRatio.Add("MilligramsKilograms", 0.000001);
            _UnitsRatio.Add("MilligramsMetric Tons", 0.000000001);

            //Gram
            _UnitsRatio.Add("GramsOunces", 0.035273961949580414);
            _UnitsRatio.Add("GramsPounds", 0.002204622621848776);
            _UnitsRatio.Add("GramsTons", 0.000001102311310924388);
            _UnitsRatio.Add("GramsMilligrams", 1000.0);
            _UnitsRatio.Add("GramsGrams", 1);
            _UnitsRatio.Add("GramsKilograms", 0.001);
            _UnitsRatio.Add("GramsMetric Tons", 0.000001);


            //Kilogram
            _UnitsRatio.Add("KilogramsOunces", 35.27396194958041);
            _UnitsRatio.Add("KilogramsPounds", 2.2046226218487757);
            _UnitsRatio.Add("KilogramsTons", 0.001102311310924388);
            _UnitsRatio.Add("KilogramsMilligrams", 1000000.0);
            _UnitsRatio.Add("KilogramsGrams", 1000.0);
            _UnitsRatio.Add("KilogramsKilograms", 1.0);
            _UnitsRatio.Add("KilogramsMetric Tons", 0.001);

            //Metric Ton
            _UnitsRatio.Add("Metric TonsOunces", 35273.96194958041);
            _UnitsRatio.Add("Metric TonsPounds", 2204.622621848776);
            _UnitsRatio.Add("Metric TonsTons", 1.102311310924388);
            _UnitsRatio.Add("Metric TonsMilligrams", 1000000000.0);
            _UnitsRatio.Add("Metric TonsGrams", 1000000.0);
            _UnitsRatio.Add("Metric TonsKilograms", 1000.0);
            _UnitsRatio.Add("Metric TonsMetric Tons", 1.0);
        }

        /// <summary>
        /// No weight unit is reported as disabled.
        /// </summary>
        public bool DisableItem(string item)
        {
            return false;
        }
        #endregion
    }
}
