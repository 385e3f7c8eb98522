/*
 * Triggers that can start edit mode, defaulting to double click and converted through an enum
 * value converter.
 */
using System.ComponentModel;
using MusicManager.Converters;

namespace MusicManager.Controls
{
    [TypeConverter(typeof(EnumValueConverter<StartEditMode>))]
    [DefaultValue(StartEditMode.OnDoubleClick)]
    public enum StartEditMode
    {
        OnMouseEnter,
        OnDoubleClick,
        OnClick,
    };
}
