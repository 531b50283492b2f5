/*
 * Owner-drawn tooltip wrapper: the Popup handler sizes the tip to its text measured in 14-point
 * Tahoma, and the Draw handler paints the background, a light top-left and dark bottom-right edge
 * for a raised border, then centered text.
 */
using System.Windows.Forms;
using System.Drawing;

namespace External.Utile
{
    public class CExtraToolTip
    {
        public ToolTip toolTip;

        public CExtraToolTip()
        {
            toolTip = new ToolTip();
            // Delays are in milliseconds; OwnerDraw must be true for the Draw handler to be
            // raised.
            toolTip.AutoPopDelay = 5000;
            toolTip.InitialDelay = 500;
            toolTip.OwnerDraw = true;
            toolTip.ReshowDelay = 10;
            toolTip.Draw += new DrawToolTipEventHandler(toolTip1_Draw);
            toolTip.Popup += new PopupEventHandler(toolTip1_Popup);
        }

        private void toolTip1_Popup(object sender, PopupEventArgs e)
        {
            using (Font f1 = new Font("Tahoma", 14))
            {
                e.ToolTipSize = TextRenderer.MeasureText(toolTip.GetToolTip(e.AssociatedControl), f1);
            }
        }

        private void toolTip1_Draw(object sender, DrawToolTipEventArgs e)
        {
            e.DrawBackground();

            // Edges use Width - 1 and Height - 1 because the last visible pixel sits one inside
            // the bounds.
            e.Graphics.DrawLines(SystemPens.ControlLightLight, new Point[]{
                new Point(0,e.Bounds.Height - 1), 
                new Point(0,0), 
                new Point(e.Bounds.Width - 1,0)            
            });


            e.Graphics.DrawLines(SystemPens.ControlDarkDark, new Point[]{
                new Point(0,e.Bounds.Height - 1), 
                new Point(e.Bounds.Width - 1,e.Bounds.Height - 1), 
                new Point(e.Bounds.Width - 1,0)
            });

            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.NoFullWidthCharacterBreak | TextFormatFlags.HorizontalCenter;

            e.DrawText(flags);
        }
    }
}
