/*
 * Holds a serial string; IsCorrect is true only when Value equals one fixed literal exactly, so a
 * null Value is never correct.
 */
using System;

namespace WelteTix.Settings
{
    [Serializable]
    public class SerialNumber
    {
        public string Value 
        {
            get;
            set;    
        }

        public bool IsCorrect
        {
            get
            {
                return Value == "SERIAL_NUMBER_PLACEHOLDER";

            }
        }
    }
}
