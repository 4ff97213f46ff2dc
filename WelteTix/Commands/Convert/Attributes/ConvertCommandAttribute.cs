using System;

namespace WelteTix.Commands.Convert.Attributes
{
    /// <summary>
    /// Marks a converter for ConvertCommand's menu: Name is the submenu label, Command the
    /// command function, Order the position (-1 appends).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ConvertCommandAttribute : Attribute
    {
        private int _order = -1;

        public string Name { get; set; }
        public string Command { get; set; }
        public int Order
        {
            get { return _order; }
            set { _order = value; }
        }
    }
}
