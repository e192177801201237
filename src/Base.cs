/*
 * Stores an optional main-window reference that derived helpers can read or set.
 */
namespace Obsalin
{
    public class Base
    {
        protected FrmWhatsApp FrmPlugin { get; set; }

        /// <summary>
        /// Leaves FrmPlugin null.
        /// </summary>
        public Base()
        {

        }

        public Base(FrmWhatsApp frmPlugin)
        {
            FrmPlugin = frmPlugin;
        }
    }
}
