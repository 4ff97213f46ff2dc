/*
 * Converts a temperature between Celsius, Fahrenheit, Kelvin and Rankine. Execute reads a number
 * from the input text and the From and To units from the command's parameters. It picks a formula
 * by comparing unit names and appends the target unit's label. The unit list and the label table
 * are filled in InitializeValues, and Execute's name comparisons must match those names exactly.
 * The result is either bare text or an insert-text callback result, chosen by the valueChanged
 * flag.
 */
using System.Collections.Generic;
using WelteTix.Commands.Convert;
using WelteTix.Commands.Convert.Attributes;

namespace WelteTix.Commands
{
    /// <summary>
    /// The attribute gives this converter its display name and its command name.
    /// </summary>
    [ConvertCommand(Name="Temperature", Command="ConvertTemperature")]
    public class ConvertTemperature:ConvertBase,IMellanixCommand, Commands.Convert.Interfaces.IConvertCommand
    {
        #region user defined fields

        /// <summary>
        /// Maps each unit name to the label appended after a converted value. Add throws on a
        /// repeated key, so this must be filled only once per instance.
        /// </summary>
        Dictionary<string, string> _temperatureLabel = new Dictionary<string, string>();

        #endregion

        #region IMellanixCommand Members

        /// <summary>
        /// If valueChanged is true, the method returns the bare string; otherwise it returns a
        /// CallBackResult with Code InsertText. Null when nothing converts.
        /// </summary>
        public override object Execute(string value, WelteTix.Settings.CommandItem commandData, bool valueChanged, bool mouseHover)
        {
            value = Utils.GetNumberValue(value, Constants.NumberDecimalSeparator);
            string from = "";
            // A missing key leaves from null, and the IsNullOrEmpty check below then skips
            // conversion, so there is no result.
            commandData.Command_params.TryGetValue("From", out from);
            string to="";
            commandData.Command_params.TryGetValue("To", out to);
            double inputValue;
            // Stays NaN unless a conversion below runs.
            double inputConvertValue = double.NaN;
            
            // TryParse uses the current culture, so the separator produced by the line above must
            // suit it. Text that is not a number skips all conversion.
            if (double.TryParse(value, out inputValue))
            {
                if (!string.IsNullOrEmpty(from) && !string.IsNullOrEmpty(to))
                {

                    // Comparisons are exact and case-sensitive, so "celsius" matches no branch and
                    // gives a null result.
                    if (from == "Celsius")
                    {
                        if (to == "Kelvin")
                        {
                            // For example, 25 °C becomes 298.15 K.
                            inputConvertValue = inputValue * 1 + 273.15;
                        }
                        else if (to == "Fahrenheit")
                        {
                            // For example, 100 °C gives 100 * 9 / 5 + 32 = 212 °F.
                            inputConvertValue = (inputValue * 9) / 5 + 32;
                        }
                        else if (to == "Rankine")
                        {
                            // For example, 0 °C gives 0 * 9 / 5 + 491.67 = 491.67 °Ra.
                            inputConvertValue = (inputValue * 9) / 5 + 491.67;
                        }
                        else if (to == "Celsius")
                        {
                            inputConvertValue = inputValue;
                        }
                    }

                    else if (from == "Kelvin")
                    {
                        if (to == "Celsius")
                        {
                            inputConvertValue = inputValue * 1 - 273.15;
                        }
                        else if (to == "Fahrenheit")
                        {
                            // For example, 0 K gives -459.67 °F.
                            inputConvertValue = (inputValue * 9) / 5 - 459.67;
                        }
                        else if (to == "Rankine")
                        {
                            // Rankine is Kelvin scaled by 9/5 with the same zero, so 100 K gives
                            // 180 °Ra.
                            inputConvertValue = (inputValue * 9) / 5;
                        }
                        else if (to == "Kelvin")
                        {
                            inputConvertValue = inputValue;
                        }
                    }

                    else if (from == "Fahrenheit")
                    {
                        if (to == "Celsius")
                        {
                            // For example, 212 °F gives (212 - 32) * 5 / 9 = 100 °C.
                            inputConvertValue = ((inputValue * 1 - 32) * 5) / 9;
                        }
                        else if (to == "Kelvin")
                        {
                            // For example, 32 °F gives (32 + 459.67) * 5 / 9 = 273.15 K.
                            inputConvertValue = ((inputValue * 1 + 459.67) * 5) / 9;
                        }
                        else if (to == "Rankine")
                        {
                            inputConvertValue = (inputValue * 1 + 459.67);
                        }
                        else if (to == "Fahrenheit")
                        {
                            inputConvertValue = inputValue;
                        }
                    }

                    else if (from == "Rankine")
                    {
                        if (to == "Celsius")
                        {
                            // For example, 491.67 °Ra gives about 0 °C; floating-point rounding
                            // may leave a tiny remainder.
                            inputConvertValue = (inputValue * 5) / 9 - 273.15;
                        }
                        else if (to == "Kelvin")
                        {
                            inputConvertValue = (inputValue * 5) / 9;
                        }
                        else if (to == "Fahrenheit")
                        {
                            inputConvertValue = inputValue * 1 - 459.67;
                        }
                        else if (to == "Rankine")
                        {
                            inputConvertValue = inputValue;
                        }
                    } 
               }
            }

            // A text that is no number, or a missing or unknown unit, gives no result.
            if (double.IsNaN(inputConvertValue))
                return null;

            // At this point `to` is non-null, because a conversion ran only when it matched a unit
            // name. TryGetValue therefore gets a valid key.
            string unitLabel = string.Empty;
            // The key must be the same unit names used in InitializeValues.
            _temperatureLabel.TryGetValue(to, out unitLabel);


            // ToString uses the current culture and the default format. For example, 25 Celsius to
            // Fahrenheit gives "77 °F".
            if (valueChanged) return inputConvertValue.ToString() + unitLabel;
            // The same value goes in parentheses with a leading space, such as " (77 °F)", for
            // insertion after the original text.
            return new CallBackResult { Code = (int)ResultCodes.InsertText, Text = string.Format(" ({0})", inputConvertValue.ToString()+unitLabel) };
        }

        #endregion

        #region initialize

        protected override void InitializeValues()
        {
            // The order of this list is the order in which the units are offered.
            _unitsNames = new List<string> { "Celsius", "Fahrenheit", "Kelvin", "Rankine" };
            _temperatureLabel.Add("Celsius", " °C");
            _temperatureLabel.Add("Fahrenheit", " °F");
            _temperatureLabel.Add("Kelvin", " K");
            _temperatureLabel.Add("Rankine", " °Ra");
        }

        #endregion

        #region IConvertCommand Members

        /// <summary>
        /// Returns false for every item, so no unit is ever disabled.
        /// </summary>
        public bool DisableItem(string item)
        {
            return false;
        }

        #endregion
    }
}
