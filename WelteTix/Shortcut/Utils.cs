/*
 * Classifies a virtual key code as an Alt, Control or Shift key. Each uint overload casts the code
 * to VirtualKeys and calls the enum overload. The enum overload accepts the generic key and its
 * left and right variants.
 */
namespace WelteTix.Shortcut
{
    public class Utils
    {
        public static bool IsAlt(uint vk)
        {
            var key = (VirtualKeys)vk;
            return IsAlt(key);
        }

        /// <summary>
        /// The Alt keys are the Menu, LeftMenu and RightMenu members. Any other value returns
        /// false, including a uint that matches no member, since the cast does not check.
        /// </summary>
        public static bool IsAlt(VirtualKeys key)
        {
            switch (key)
            {
                case VirtualKeys.Menu:
                case VirtualKeys.LeftMenu:
                case VirtualKeys.RightMenu:
                    {
                        return true;
                    }
            }
            return false;
        }

        public static bool IsControl(uint vk)
        {
            var key = (VirtualKeys)vk;
            return IsControl(key);
        }

        public static bool IsControl(VirtualKeys key)
        {
            switch (key)
            {
                case VirtualKeys.Control:
                case VirtualKeys.LeftControl:
                case VirtualKeys.RightControl:
                    {
                        return true;
                    }
            }
            return false;
        }

        public static bool IsShift(uint vk)
        {
            var key = (VirtualKeys)vk;
            return IsShift(key);
        }

        public static bool IsShift(VirtualKeys key)
        {
            switch (key)
            {
                case VirtualKeys.Shift:
                case VirtualKeys.LeftShift:
                case VirtualKeys.RightShift:
                    {
                        return true;
                    }
            }
            return false;
        }
    }
}
