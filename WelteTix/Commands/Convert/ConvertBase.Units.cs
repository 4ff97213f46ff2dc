/*
 * Converts a value by looking up a ratio under the source unit name joined directly to the target
 * name, so "Pounds" to "Grams" reads key "PoundsGrams".
 */
using WelteTix.Commands.Convert.Interfaces;
using System.Collections.Generic;
using WelteTix.Settings;
using System;

namespace WelteTix.Commands.Convert
{
    public abstract partial class ConvertBase : IConvertCommand
    {
        public virtual bool DisableItem(string item)
        {
            return false;
        }
        public double ConvertToUnit(double value, string sourceUnit, string targetUnit)
        {
            string key = String.Format("{0}{1}", sourceUnit, targetUnit);
            if (_UnitsRatio.ContainsKey(key))
            {
                return value * _UnitsRatio[key];
            }

            // Any pair with no stored ratio, including unknown names, returns the input unchanged.
            return value;
        }
    }
}
