/*
 * Picks the share command named by the app parameter and decides where its window starts. The
 * start point is the mouse cursor position unless a location parameter gives two positive
 * coordinates, and only the twitter command receives that point.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WelteTix.Commands.Share
{
    public static class ShareFacade
    {
        static ShareFacade()
        {
        }

        public static IMellanixCommand GetCommand(Dictionary<string,string> command_params)
        {
            // The cursor position is read first and kept as the fallback.
            Point pt = System.Windows.Forms.Cursor.Position;
            string location = string.Empty;
            if (command_params != null)
                command_params.TryGetValue("location", out location);

            if (!string.IsNullOrEmpty(location))           
            {
                // Splitting on semicolons drops empty parts, so "120;45" gives (120, 45). "120;"
                // yields one part and "0;45" fails the positive check, and both keep the cursor
                // position. A part that does not parse becomes 0, which also keeps the cursor.
                string[] coord = command_params["location"].Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                if (coord.Length == 2)
                {
                    int x;
                    int.TryParse(coord[0], out x);
                    int y;
                    int.TryParse(coord[1], out y);
                    if (x > 0 && y > 0)
                    {
                        pt = new System.Drawing.Point(x, y);
                    }
                }
            }


            IMellanixCommand command = null;
            string app = string.Empty;

            if (command_params != null && command_params.TryGetValue("app",out app))
            {
                // Names are matched case-sensitively; any other app value, or no app entry,
                // returns null.
                switch (app)
                {
                    case "twitter":
                        command = new TwitterCommand(pt);
                        break;
                    case "facebook":
                        command = new FacebookCommand();
                        break;
                    default:
                        break;
                }               
            }     
            
            return command;
        }
    }
}
