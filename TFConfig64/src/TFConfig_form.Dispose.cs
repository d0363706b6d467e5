/*
 * Frees the form's component container only on explicit disposal, and skips it when no container
 * was created, before passing disposal on to the base Form.
 */
using System.Windows.Forms;

namespace TFConfig64
{
    public partial class TFConfig_form : Form
    {
        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    DisposeComponents();
                }
            }
            finally
            {
                // This sits in finally, so the base Form still releases its resources even if
                // freeing the components throws.
                base.Dispose(disposing);
            }
        }
    }
}
