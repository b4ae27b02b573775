/*
 * Delegate for cell owner-draw events, paired with an EventArgs subclass that carries no data.
 */
#region

using System.Windows.Forms;
using Easy.General;


#endregion

namespace FormsAndControls
{
    public delegate void CellOwnerDrawEventHandler(object sender, DGVCellDrawingEventArgs e);

    public class DGVCellDrawingEventArgs : System.EventArgs
    {
    }
}
