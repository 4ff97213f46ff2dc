/*
 * Exposes a lazily created shared tray icon that shows the toolbar image and a ToolbarContextMenu.
 * Visible, Show and Hide toggle the icon, and SetDelegate forwards the callback to the menu so its
 * items can report back.
 */
using System.Drawing;
using WelteTix;

namespace AlteVio
{
    public class NotifyIconHelper
    {
        private static NotifyIconHelper _NotifyIconHelper;
        /// <summary>
        /// The first read constructs the instance, which also makes the icon appear, and later
        /// reads return that same object.
        /// </summary>
        public static NotifyIconHelper NotifyIconHelperEntity
        {
            get 
            {
                if (_NotifyIconHelper == null)
                {
                    _NotifyIconHelper = new NotifyIconHelper();
                }
                return NotifyIconHelper._NotifyIconHelper; 
            }
            
        }

        /// <summary>
        /// Passed to the NotifyIcon constructor as its owning container.
        /// </summary>
        ControlContainer container = new ControlContainer();  
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private ToolbarContextMenu _contextMenu = new ToolbarContextMenu();
        private CallBackInvokeDelegate _delegate;

        public bool Visible
        {
            get {   return notifyIcon1.Visible; }
            set { notifyIcon1.Visible = value; }
        }

        /// <summary>
        /// The icon is visible as soon as construction finishes, with no need to call Show.
        /// </summary>
        public NotifyIconHelper()
        {
            //Create a new icon for the system tray
            notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.container);
            // Converts the resource bitmap to an icon through its icon handle.
            notifyIcon1.Icon = System.Drawing.Icon.FromHandle(Properties.Resources.hypersphere_toolbar.GetHicon());
            notifyIcon1.Visible = true;
            notifyIcon1.ContextMenuStrip = _contextMenu;
        }

        public void Show()
        {
            this.Visible = true;
        }

        public void Hide()
        {
            this.Visible = false;
        }

        public void SetDelegate(CallBackInvokeDelegate callBackDelegate)
        {
            _delegate = callBackDelegate;
            _contextMenu.SetDelegate(_delegate);
        }
    }
}
