/*
 * Holds one pressed flag for a hotkey, with reads and writes taken under a single lock so
 * different threads can set and check it.
 */
using System;

namespace WelteTix.Shortcut
{
    public class HotKeyState
    {
        private Object locker = new Object();

        private bool _Pressing;
        public bool Pressing
        {
            get
            {
                lock (locker)
                {
                    return _Pressing;
                }
            }
            set
            {
                lock (locker)
                {
                    _Pressing = value;
                }
            }
        }
    }
}
