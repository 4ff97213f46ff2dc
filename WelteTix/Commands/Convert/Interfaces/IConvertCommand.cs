/*
 * Contract for a converter that exposes its unit names and can disable individual items.
 */
using System.Collections.Generic;

namespace WelteTix.Commands.Convert.Interfaces
{
    public interface IConvertCommand
    {
        List<string> UnitsNames { get; set; }
        bool DisableItem(string item);
    }
}
