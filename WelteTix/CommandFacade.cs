/*
 * Maps the command name in a CommandItem to a command object and runs it, returning whatever that
 * command's Execute returns, or null when nothing matches. Names are compared after lowercasing,
 * so the match ignores case. For "share", the choice is delegated to ShareFacade using
 * Command_params, and any other unmatched name that starts with "copy" falls through to Copy.
 * GetSpecialMenu does a similar lowercase lookup for three menu groups. One mini browser form is
 * created lazily and then reused.
 */
using System;
using System.Windows.Forms;
using WelteTix.Settings;
using WelteTix.Forms;

namespace WelteTix
{
	public static class CommandFacade
	{
        /// <summary>
        /// Backing field for MiniBrowser; it stays null until the property is first read.
        /// </summary>
        private static frmMiniBrowser miniBrowser = null;

        /// <summary>
        /// The first read creates the form, and every later read returns that same instance.
        /// </summary>
        public static frmMiniBrowser MiniBrowser
        {
            get
            {
                if (miniBrowser == null)
                {
                    miniBrowser = new frmMiniBrowser();
                }

                return miniBrowser;
            }
        }

        /// <summary>
        /// The value and both flags are passed unchanged to the chosen command's Execute, so the
        /// command decides what to do with them.
        /// </summary>
        public static Object ExecuteCommand(String value, CommandItem commandData,Boolean valueChanged,Boolean mouseHover)
        {
			IMellanixCommand command = null;

			// Lowercasing means "ConvertArea" and "convertarea" pick the same case; a null
			// Command_function would throw here.
			switch (commandData.Command_function.ToLower())
            {
				case "convertdefault":
				{
					command = new Commands.ConvertDefault();
				}
                break;
				case "convertarea":
                {
					command = new Commands.ConvertArea();
				}
                break;
				case "convertcurrency":
                {
                    command = new Commands.ConvertCurrency();
				}
                break;
				case "convertlength":
                {
					command = new Commands.ConvertLength();
				}
                break;
                case "convertspeed":
                {
                    command = new Commands.ConvertSpeed();
                }
                break;
                case "converttemperature":
                {
					command = new Commands.ConvertTemperature();
				}
                break;
                case "convertvolume":
                {
					command = new Commands.ConvertVolume();
				}
                break;
                case "convertweight":
                {
					command = new Commands.Convert.ConvertWeight();
				}
                break;
                case "skype":
                {
					command = new Commands.Skype();
				}
                break;
                case "translatedefault":
                {
                    command = new Commands.TranslateDefault();
				}
                break;
                case "translate":
                {
                    command = new Commands.Translate();
				}
                break;
                case "search":
                {
                    command = new Commands.Search();
                }
                break;
                case "settings":
                {
                    // Opening the settings gives ShowSettings only on a real selection. On mouse
                    // hover the case breaks with no command, so the method returns null.
                    if (!mouseHover)
                    {
                        CallBackResult result = new CallBackResult();
                        result.Code = (int)ResultCodes.ShowSettings;

                        return result;
                    }
                }
                break;
                case "share_price":
                {
                    command = new Commands.SharePrice();
                }
                break;
                // Both "open_link" and "show_link" build the same ShowLink command.
                case "open_link":
                {
                    command = new Commands.ShowLink();
                }
                break;
                case "show_link":
                {
                    command = new Commands.ShowLink();
                }
                break;
                case "share":
                {
                    // If ShareFacade returns null, the null check below makes the method return
                    // null.
                    command = WelteTix.Commands.Share.ShareFacade.GetCommand(commandData.Command_params);
                }
                break;
                case "infopane":
                {
                    command = new Commands.InfoPanel();
                }
                break;
                default:
                {
                    // Only reached for names not matched above, so any name beginning with "copy",
                    // such as "copytext", runs Copy.
                    if (commandData.Command_function.ToLower().StartsWith("copy"))
                    {
                        command = new Commands.Copy();
                    }
                }
                break;
			}

			// The command is null when no case matched or when settings was chosen on hover.
			if (command != null)
			{
				return command.Execute(value, commandData, valueChanged, mouseHover);
			}

            return null;		
		}

        /// <summary>
        /// Also lowercases its input; any name other than convert, translate or copy gives null.
        /// </summary>
        public static IMellanixSpecialMenuCommand GetSpecialMenu(String command)
        {
            switch (command.ToLower())
            {
                case "convert":
                {
                    return new WelteTix.Commands.Convert.ConvertCommand();
                }
                case "translate":
                {
                    return new WelteTix.Commands.Translate();
                }
                case "copy":
                {
                    return new WelteTix.Commands.Copy();
                }
                default:
                {
                    return null;
                }
            }
        }
	}
}
