using System.Drawing;
using System.Windows.Forms;

namespace FormsAndControls
{
    public class Controls
    {
        /// <summary>
        /// true when the point, given in the coordinates of the control's parent, lies on the control
        /// </summary>
        public static bool IsIn(int x, int y, Control control)
        {
            return control.Bounds.Contains(x, y);
        }

        /// <summary>
        /// true when the point, given in the control's own client coordinates, lies on the control
        /// </summary>
        public static bool IsIn(Point point, Control control)
        {
            return control.ClientRectangle.Contains(point);
        }

        public static void SetStandardTooltip(ref ToolTip toolTip)
        {
            toolTip.AutoPopDelay = 5000;
            toolTip.InitialDelay = 500;
            toolTip.ReshowDelay = 500;
            toolTip.ShowAlways = true;
        }
    }
}
