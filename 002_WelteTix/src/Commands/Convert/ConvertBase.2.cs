using WelteTix.Commands.Convert.Interfaces;
using System.Collections.Generic;
using WelteTix.Settings;
using System;

namespace WelteTix.Commands.Convert
{
    public abstract class ConvertBase : IConvertCommand
    {
        protected List<string> _unitsNames;
        protected Dictionary<string, double> _UnitsRatio;

        /// <summary>
        /// Initializes the values such as Units, Ratios
        /// </summary>
        protected abstract void InitializeValues();
        public virtual bool DisableItem(string item)
        {
            return false;
        }
        /// <summary>
        /// Creates the collections before calling InitializeValues, because the subclass override
        /// fills them; this runs before the subclass constructor body.
        /// </summary>
        public ConvertBase() 
        {
            _unitsNames = new List<string>();
            _UnitsRatio = new Dictionary<string, double>();

            InitializeValues();
        }

        public object Execute(string value, CommandItem commandData, bool valueChanged, bool mouseHover)
        {
            string sourceUnit=commandData.GetCommandParam("source");
            string targetUnit= commandData.GetCommandParam("target");
            if (string.IsNullOrEmpty(sourceUnit) ||
                string.IsNullOrEmpty(targetUnit)
                )
            {
                return null;
            }

            // double.Parse uses the current culture and throws on text that is not a number, such
            // as "12kg"; the result is formatted as "<number> <target>".
            return String.Format("{0} {1}", ConvertToUnit(double.Parse(value), sourceUnit , targetUnit),targetUnit);
        }

        public double ConvertToUnit(double value, string sourceUnit, string targetUnit)
        {
            string key = String.Format("{0}{1}", sourceUnit, targetUnit);
            if (_UnitsRatio.ContainsKey(key))
            {
                return value * _UnitsRatio[key];
            }

            // An unknown unit pair returns the value unchanged, so a misspelled unit gives no
            // error and no conversion.
            return value;
        }
    }
}
