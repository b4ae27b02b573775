#region

using System.Windows.Forms;
using General;


#endregion

namespace FormsAndControls
{
    public delegate void CellOwnerDrawEventHandler(object sender, DGVCellDrawingEventArgs e);
}
