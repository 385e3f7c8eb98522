/*
 * Registers CornerRadius as an attached property that defaults to a zero CornerRadius, with static
 * accessors so any DependencyObject can carry the value.
 */
using System.Windows;

namespace MusicManager.Controls
{
    /// <summary>
    /// CornerRadius, attached to a control whose template rounds its border with it.
    /// </summary>
    public static class CornerRadiusHelper
    {
        /// <summary>
        /// XAML finds the attached property through the registered name "CornerRadius" and the
        /// matching GetCornerRadius and SetCornerRadius methods, so all three names must stay in
        /// step.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.RegisterAttached("CornerRadius", typeof(CornerRadius), typeof(CornerRadiusHelper),
                new FrameworkPropertyMetadata(new CornerRadius()));

        public static CornerRadius GetCornerRadius(DependencyObject element)
        {
            return (CornerRadius)element.GetValue(CornerRadiusProperty);
        }

        public static void SetCornerRadius(DependencyObject element, CornerRadius value)
        {
            element.SetValue(CornerRadiusProperty, value);
        }
    }
}
