using System;

namespace WelteTix.Shortcut
{
    public class HotKeyState
    {
        private Object locker = new Object();

        private bool _Pressing;
        /// <summary>
        /// Reads and writes share one lock, so a value set on one thread is seen by reads on any
        /// other.
        /// </summary>
        public bool Pressing
        {
            get
            {
                bool ret;
                lock (locker)
                {
                    ret = _Pressing;
                }
                return ret;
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
