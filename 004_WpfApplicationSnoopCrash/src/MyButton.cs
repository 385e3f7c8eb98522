using System.Windows.Controls;

namespace WpfApplicationSnoopCrash
{
    public class MyButton : Button
    {
        public MyButton()
        {
            
        }

        /// <summary>
        /// Code typed as Button bypasses this and uses base Width.
        /// </summary>
        public new double? Width
        {
            get { return base.Width; }
            // Assigning null clears the width, so the button sizes itself again.
            set { if (value.HasValue) base.Width = value.Value; else ClearValue(WidthProperty); }
        }
    }
}
