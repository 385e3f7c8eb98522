/*
 * Lets an ItemsControl build item containers of a type set at runtime through ItemContainerType;
 * when that property is null, both overrides defer to the ItemsControl defaults.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Avalon.Windows.Controls
{
  /// <summary>
  /// This approach uses a DependencyProperty to define the type of the child container.
  /// </summary>
  public class TypedItemsControl : ItemsControl
  {
    public static readonly DependencyProperty ItemContainerTypeProperty = DependencyProperty.Register("ItemContainerType", typeof( Type ), typeof( TypedItemsControl ), new PropertyMetadata( null ) );

    public Type ItemContainerType
    {
      get { return (Type)GetValue( ItemContainerTypeProperty ); }
      set { SetValue( ItemContainerTypeProperty, value ); }
    }

    protected override DependencyObject GetContainerForItemOverride()
    {
      var type = ItemContainerType;
      if ( type == null )
      {
        return base.GetContainerForItemOverride();
      }

      // The type needs a public parameterless constructor and must derive from DependencyObject,
      // otherwise CreateInstance or the cast throws.
      return (DependencyObject)Activator.CreateInstance( type );
    }

    protected override bool IsItemItsOwnContainerOverride( object item )
    {
      var type = ItemContainerType;
      if ( type == null || item == null )
      {
        return base.IsItemItsOwnContainerOverride( item );
      }

      // An item that already is of the container type is shown directly, with no wrapper generated
      // for it.
      return type.IsInstanceOfType( item );
    }
  }
}
