/*
 * Applies the same runtime-chosen container type to a ListBox, sharing the ItemContainerType
 * property of TypedItemsControl through AddOwner so both controls use one registration and its
 * default metadata; null falls back to the ListBox defaults.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Avalon.Windows.Controls
{
  public class TypedListBox : ListBox
  {


    public static readonly DependencyProperty ItemContainerTypeProperty = TypedItemsControl.ItemContainerTypeProperty.AddOwner( typeof( TypedListBox ) );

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

      return (DependencyObject)Activator.CreateInstance( type );
    }

    protected override bool IsItemItsOwnContainerOverride( object item )
    {
      var type = ItemContainerType;
      if ( type == null || item == null )
      {
        return base.IsItemItsOwnContainerOverride( item );
      }

      // For example, with ItemContainerType set to ListBoxItem, a ListBoxItem placed in Items is
      // used as is.
      return type.IsInstanceOfType( item );
    }

  }
}
