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
            // Assigning null throws InvalidOperationException from the cast.
            set { base.Width = (double)value; }
        }
    }
}
