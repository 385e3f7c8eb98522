/*
 * Replaces the plain Text of a TextBlock with formatted inlines from FormattedTextConverter, and
 * can be switched on from XAML through the FormatText attached property, which adds or removes the
 * behavior in the element's Interactivity behavior collection. While attached, it listens for Text
 * changes through a property descriptor and formats again on each one, starting with an immediate
 * pass on attach.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interactivity;
using System.ComponentModel;
using MusicManager.Utilities;
using Avalon.Windows.Converters;

namespace MusicManager.Behaviors
{
  public class FormatTextBehavior : Behavior<TextBlock>
  {
    /// <summary>
    /// Set while the inlines are being written, so a Text change notification raised during that
    /// step is ignored instead of formatting again.
    /// </summary>
    bool formatting;

    protected override void OnAttached()
    {
      // Removed again in OnDetaching; otherwise the descriptor keeps holding the handler and with
      // it the behavior.
      DependencyPropertyDescriptor.FromProperty( TextBlock.TextProperty, typeof( TextBlock ) ).AddValueChanged( AssociatedObject, TextBlock_TextChanged );
      TextBlock_TextChanged( AssociatedObject, new EventArgs() );
    }

    protected override void OnDetaching()
    {
      DependencyPropertyDescriptor.FromProperty( TextBlock.TextProperty, typeof( TextBlock ) ).RemoveValueChanged( AssociatedObject, TextBlock_TextChanged );
    }

    private void TextBlock_TextChanged( object o, EventArgs args )
    {
      if ( !formatting )
      {
        formatting = true;

        TextBlock textBlock = o as TextBlock;
        textBlock.SetInlines( new FormattedTextConverter().Convert( textBlock.Text ) as IEnumerable<Inline> );

        formatting = false;
      }
    }

    public static bool GetFormatText( DependencyObject uie )
    {
      return (bool)uie.GetValue( FormatTextProperty );
    }

    public static void SetFormatText( DependencyObject uie, bool value )
    {
      uie.SetValue( FormatTextProperty, value );
    }

    public static DependencyProperty FormatTextProperty =
        DependencyProperty.RegisterAttached( "FormatText", typeof( bool ), typeof( FormatTextBehavior ),
            new FrameworkPropertyMetadata( false, new PropertyChangedCallback( OnFormatTextChanged ) ) );

    private static void OnFormatTextChanged( DependencyObject dpo, DependencyPropertyChangedEventArgs e )
    {
      UIElement uie = dpo as UIElement;
      if ( uie != null )
      {
        BehaviorCollection behaviors = Interaction.GetBehaviors( uie );
        var formatTextBehavior = behaviors.OfType<FormatTextBehavior>().FirstOrDefault();
        // Adds only when none exists and removes only an existing one, so setting true twice never
        // stacks two behaviors.
        if ( !(bool)e.NewValue && formatTextBehavior != null )
        {
          behaviors.Remove( formatTextBehavior );
        }
        else if ( (bool)e.NewValue && formatTextBehavior == null )
        {
          behaviors.Add( new FormatTextBehavior() );
        }
      }
    }
  }
}
