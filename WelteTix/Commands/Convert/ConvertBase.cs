/*
 * Converts a numeric string from one unit to another by multiplying it with a ratio that each
 * subclass registers under the two unit names joined together. The base constructor calls the
 * abstract InitializeValues, so the ratio table and unit names are filled before any subclass
 * constructor body runs. Execute reads the unit names from the command parameters, looks up the
 * ratio and returns the product in one of three forms: a tooltip callback, a plain string or a
 * submenu-title callback.
 */
using System;
using System.Collections.Generic;
using WelteTix.Commands.Convert.Interfaces;
using WelteTix.Commands.Convert.Attributes;
using WelteTix.Settings;

namespace WelteTix.Commands.Convert
{
    /// <summary>
    /// Base class to implements all convert functionalities
    /// </summary>
    public abstract partial class ConvertBase
    {
        /// <summary>
        /// Runs from the base constructor, so an override must not depend on anything set in the
        /// subclass constructor body.
        /// </summary>
        protected abstract void InitializeValues();

        /// <summary>
        /// The key is the from-unit name followed directly by the to-unit name with no separator,
        /// so "Pints" and "Quarts" give "PintsQuarts".
        /// </summary>
        protected Dictionary<string, double> _UnitsRatio = new Dictionary<string, double>();
        protected List<string> _unitsNames = new List<string>();

        public ConvertBase()
        {
            InitializeValues();
        }

        public List<string> UnitsNames
        {
            get { return _unitsNames; }
            set { _unitsNames = value; }
        }

        public virtual System.Object Execute(string value, CommandItem commandData, bool valueChanged, bool mouseHover)
        {
            value = Utils.GetNumberValue(value, Constants.NumberDecimalSeparator);
            string From = "";
            string To = "";
            commandData.Command_params.TryGetValue("From", out From);
            commandData.Command_params.TryGetValue("To", out To);
            // TryGetValue sets From or To to null when the parameter is absent, and null
            // concatenates as empty, which yields a key such as "Quarts". Any pair that was never
            // registered makes the indexer throw KeyNotFoundException.
            double weight = _UnitsRatio[From + To];
            // double.Parse uses the current culture, which matches the separator passed to
            // GetNumberValue above. Non-numeric text throws FormatException.
            string result = (double.Parse(value) * weight).ToString() + " " + To;
            // Hover returns ShowMinuteTooltip, a changed value returns a plain string, and
            // otherwise UpdateSubMenuTitles returns the result in brackets, for example
            // " (1 Quarts)" for 2 Pints to Quarts.
            if (valueChanged || mouseHover)
            {
                if (mouseHover)
                {
                    return new CallBackResult() { Code = (int)ConvertDefault.CallBackCodes.ShowMinuteTooltip, Text = result };
                }
                else
                {
                    return result;
                }
            }
            CallBackResult r = new CallBackResult() { Code = (int)ConvertDefault.CallBackCodes.UpdateSubMenuTitles, Text = string.Format(" ({0})", result) };
            // Only the submenu path stores the command data in the static
            // ConvertDefault.LastCommandData, so hover and changed-value calls leave it as it was.
            ConvertDefault.LastCommandData = commandData;
            return r;
        }
    }
}
