using System.Drawing;
using System.Windows.Forms;

namespace Tools
{
    public static class Graphic
    {
        /// <summary>
        /// Puts the label at the given percentages of its parent's client width and height.
        /// </summary>
        public static void SetLabelPosition(ref Label Lbl, int ProzentX, int ProzentY)
        {
            Size area = Lbl.Parent.ClientSize;
            Lbl.Location = new Point(area.Width * ProzentX / 100, area.Height * ProzentY / 100);
        }

        /// <summary>
        /// Gives the label's font the given size in points, same family and style.
        /// </summary>
        public static void SetControlSize(ref Label Lbl, int Groesse)
        {
            Lbl.Font = new Font(Lbl.Font.FontFamily, Groesse, Lbl.Font.Style);
        }
    }
}
