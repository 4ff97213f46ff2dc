/*
 * Builds a convert submenu by reflection. GetSubMenu scans the assembly that defines
 * ConvertCommandAttribute for classes that carry the attribute and have an interface named
 * IConvertCommand. It creates an instance for each attribute found and turns it into a menu
 * section through CreateMenu. AddSubItems fills each section from the command's unit list, first a
 * From level and then, by calling itself, a To level under each From item. The sections are
 * appended to the parent's children, with the first ConvertDefault section moved to the front.
 */
using System;
using System.Collections.Generic;
using WelteTix.Settings;
using System.Reflection;
using WelteTix.Commands.Convert.Interfaces;
using WelteTix.Commands.Convert.Attributes;

namespace WelteTix.Commands.Convert
{
    public class ConvertCommand : IMellanixSpecialMenuCommand
    {
        public ConvertCommand(){ }
	
	#region IMellanixSpecialMenuCommands members

	public void GetSubMenu(ref CommandItem parent)
        {
            List<CommandItem> items = new List<CommandItem>();

            // Only types in this one assembly are scanned.
            Assembly a = Assembly.GetAssembly(typeof(ConvertCommandAttribute));
            foreach (Type t in a.GetTypes())
            {
                if (t.IsClass)
                {
                    // Passing true also finds the attribute when it is declared on a base class.
                    var attrs = t.GetCustomAttributes(typeof(ConvertCommandAttribute), true);
                    foreach (var attr in attrs)
                    {
                        ConvertCommandAttribute conAttr = attr as ConvertCommandAttribute;
                        if (conAttr != null)
                        {
                            Type convertInterface = t.GetInterface("IConvertCommand");
                            if (convertInterface != null)
                            {
                                // Activator.CreateInstance needs a public parameterless
                                // constructor and throws otherwise.
                                IConvertCommand srv = Activator.CreateInstance(t) as IConvertCommand;

                                // An Order of 0 or more is an insert index into the list built so
                                // far, so the result depends on discovery order. If the first
                                // class found has Order 2, Insert(2) on the empty list throws
                                // ArgumentOutOfRangeException.
                                if (conAttr.Order > -1)
                                {
                                    items.Insert(conAttr.Order, CreateMenu(srv, conAttr, parent));
                                }
                                else
                                {
                                    items.Add(CreateMenu(srv, conAttr, parent));
                                }
                            }

                        }

                    }
                }

            }

            // This runs after all Order inserts and moves only the first ConvertDefault section to
            // index 0. Any later ConvertDefault sections stay where they are.
            for (int i = 0; i < items.Count; i++)
            {
                if (String.CompareOrdinal(items[i].Command_function, "ConvertDefault") == 0)
                {
                    CommandItem defConvertItem = items[i];
                    items.Remove(defConvertItem);
                    items.Insert(0, defConvertItem);
                    break;
                }
            }

            parent.Childs.AddRange(items);
        }

        private CommandItem CreateMenu(IConvertCommand command, ConvertCommandAttribute c, CommandItem parent)
        {
            CommandItem section = new CommandItem();

            // Only an attribute Command equal to ConvertDefault, compared ordinally, marks a
            // default section; every other section becomes ConvertItem.
            section.Command_function = (String.CompareOrdinal(c.Command,"ConvertDefault") == 0) ? "ConvertDefault" : "ConvertItem";
            section.Label = c.Name;
            section.Show_default = true;
            section.Parent = parent;
            section.Condition = parent.Condition;

            AddSubItems(command, ref section, c, null);

            return section;
        }

        /// <summary>
        /// With parent null, this adds a From item for each unit to rootItem and calls itself with
        /// that item as parent to add a To item for each unit under it. So n units give n From
        /// items and n×n To items, same-unit pairs included; for 3 units that is 3 and 9.
        /// </summary>
        private void AddSubItems(IConvertCommand command, ref CommandItem rootItem, ConvertCommandAttribute c, CommandItem parent)
        {
            foreach (var unit in command.UnitsNames)
            {
                CommandItem item = new CommandItem();
                item.Condition = rootItem.Parent.Condition;
                if (parent != null)
                {
                    item.Command_function = c.Command;
                    // A To item copies its From item's parameters and adds To, so it carries both,
                    // e.g. From=A, To=B.
                    foreach (KeyValuePair<string, string> pair in parent.Command_params)
                    {
                        item.Command_params.Add(pair.Key, pair.Value);
                    }
                    item.Command_params.Add("To", unit);

                    // DisableItem gates a To item only when its From item is shown; under a hidden
                    // From item every To item is marked shown.
                    if (parent.Show_default)
                    {
                        item.Show_default = !command.DisableItem(unit);
                    }
                    else
                    {
                        item.Show_default = true;
                    }
                    item.Label = string.Empty;
                    item.Parent = parent;
                    parent.Childs.Add(item);
                }
                else
                {
                    item.Command_function = string.Empty;
                    item.Command_params.Add("From", unit);
                    item.Show_default = !command.DisableItem(unit);
                    item.Label = "From " + unit;
                    item.Parent = rootItem;
                    // The recursion runs before the From item is added, so the item joins rootItem
                    // with its To children already filled.
                    AddSubItems(command, ref rootItem, c, item);
                    rootItem.Childs.Add(item);
                }
            }
        }


        /// <summary>
        /// Returns null for every call and uses none of its arguments.
        /// </summary>
        public object Execute(string value, CommandItem commandData, bool valueChanged,bool mouseHover)
        {
           

            return null;
        }
	#endregion
    }
}
