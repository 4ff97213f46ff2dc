/*
 * Supplies ConvertBase with the area unit names and a table of conversion factors. Each key joins
 * the source unit name directly to the target unit name. The attribute registers the class under
 * the name Area and the command ConvertArea, and CommandFacade reaches it through "convertarea".
 */
using System;
using System.Collections.Generic;
using WelteTix.Commands.Convert;
using WelteTix.Commands.Convert.Interfaces;
using WelteTix.Commands.Convert.Attributes;

namespace WelteTix.Commands	
{
	[ConvertCommand(Name = "Area", Command = "ConvertArea")]
	public class ConvertArea : ConvertBase, IMellanixCommand, IConvertCommand	
	{		
        /// <summary>
        /// Keys join two names with no separator, so "Acre" plus "Hectares" gives "AcreHectares",
        /// with 0.40468564224 meaning one acre is about 0.4047 hectares. The six units pair with
        /// all six, giving 36 entries. The names in keys must match _unitsNames exactly, including
        /// case and spaces.
        /// </summary>
        protected override void InitializeValues()
        {
            _unitsNames = new List<String>()
            {
				"Acre",
				"Hectares",
				"Square feet",
				"Square miles",
				"Square meters",
				"Square kilometers",
            };

			_UnitsRatio.Add("AcreAcre", 1d);
			_UnitsRatio.Add("AcreHectares", 0.40468564224);
			_UnitsRatio.Add("AcreSquare feet", 43560d);
			_UnitsRatio.Add("AcreSquare miles", 0.0015625);
			_UnitsRatio.Add("AcreSquare meters", 4046.8564224);
			_UnitsRatio.Add("AcreSquare kilometers", 0.0040468564224);
			_UnitsRatio.Add("HectaresAcre", 2.4710538);
			_UnitsRatio.Add("HectaresHectares", 1d);
			_UnitsRatio.Add("HectaresSquare feet", 107639d);
			_UnitsRatio.Add("HectaresSquare miles", 0.00386102);
			_UnitsRatio.Add("HectaresSquare meters", 10000d);
			_UnitsRatio.Add("HectaresSquare kilometers", 0.01);
			_UnitsRatio.Add("Square feetAcre", 0.00002295684);
			_UnitsRatio.Add("Square feetHectares", 0.00000929030402);
			_UnitsRatio.Add("Square feetSquare feet", 1d);
			// Written as a fraction because it is the inverse of the square-miles-to-square-feet
			// factor, 27878400.
			_UnitsRatio.Add("Square feetSquare miles", (1d / 27878400.0));
			_UnitsRatio.Add("Square feetSquare meters", 0.09290304);
			_UnitsRatio.Add("Square feetSquare kilometers", 0.000000092903040);
			_UnitsRatio.Add("Square milesAcre", 640d);
			_UnitsRatio.Add("Square milesHectares", 258.9988110336);
			_UnitsRatio.Add("Square milesSquare feet", 27878400d);
			_UnitsRatio.Add("Square milesSquare miles", 1d);
			_UnitsRatio.Add("Square milesSquare meters", 2589988.110336);
			_UnitsRatio.Add("Square milesSquare kilometers", 2.589988110336);
			_UnitsRatio.Add("Square metersAcre", 0.000247105381);
			_UnitsRatio.Add("Square metersHectares", 0.0001);
			_UnitsRatio.Add("Square metersSquare feet", 10.763910416709722);
            _UnitsRatio.Add("Square metersSquare miles", 3.8610215854781257E-7);
			_UnitsRatio.Add("Square metersSquare meters", 1d);
			_UnitsRatio.Add("Square metersSquare kilometers", 0.000001);
			_UnitsRatio.Add("Square kilometersAcre", 247.10538146716534);
			_UnitsRatio.Add("Square kilometersHectares", 100d);
			_UnitsRatio.Add("Square kilometersSquare feet", 10763910.416709721);
			_UnitsRatio.Add("Square kilometersSquare miles", 0.38610215854781257);
			_UnitsRatio.Add("Square kilometersSquare meters", 1000000d);
			_UnitsRatio.Add("Square kilometersSquare kilometers", 1d);
        }
			
		/// <summary>
		/// Returns false for every item, so no area unit is ever disabled.
		/// </summary>
		public Boolean  DisableItem (String item)
		{
			return false;
		}		  
	}	
}
