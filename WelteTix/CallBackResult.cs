using System.Collections.Generic;

namespace WelteTix
{
    /// <summary>
    /// Result handed back to the notifier: Code selects the action, Parameters carries its values
    /// (for the info panel: url, width, height).
    /// </summary>
    public class CallBackResult
    {
        private int _code;
        private string _Text;
        private Dictionary<string, string> _params;
        /// <summary>
        /// Creates a new instance of this object
        /// </summary>
        public CallBackResult()
		{
		}

        /// <summary>
        /// Get or sets the Code for this CallBackResult
        /// </summary>
        public int Code
        {
            get { return _code; }
            set { _code = value; }
        }

        /// <summary>
        /// Gets or sets the Text for this CallBackResult
        /// </summary>
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        /// <summary>
        /// Get or Add the params for this CallBackResult
        /// </summary>
        public Dictionary<string, string> Parameters
        {
            // Not created by the constructor; stays null until a caller assigns a dictionary.
            get { return  _params; }
            set {_params=value;}
        }
    }
}
