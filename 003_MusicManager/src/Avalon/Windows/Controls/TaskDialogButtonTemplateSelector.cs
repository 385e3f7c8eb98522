/*
 * Chooses the data template for task dialog button items by looking it up from the container's
 * resources.
 */
using System.Windows;
using System.Windows.Controls;

namespace Avalon.Windows.Controls
{
    public class TaskDialogButtonTemplateSelector : DataTemplateSelector
    {
        public override System.Windows.DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            // Any other item, or a container that is not a FrameworkElement, gets null, so this
            // selector picks no template for it.
            if (element != null && item != null && item is TaskDialogButtonData)
            {
                return element.FindResource(new DataTemplateKey(typeof(TaskDialogButtonData))) as DataTemplate;
            }

            return null;
        }

    }
}
