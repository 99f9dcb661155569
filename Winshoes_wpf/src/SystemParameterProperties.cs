/*
 * Declares an attached boolean HighContrast property that any dependency object can carry. Because
 * its metadata sets Inherits, a value set on an element flows down to its descendants unless they
 * set their own.
 */
using System.Windows;

namespace Winshoes_wpf
{
    public static class SystemParameterProperties
    {
        #region HighContrast

        public static readonly DependencyProperty HighContrastProperty =
            DependencyProperty.RegisterAttached("HighContrast", typeof(bool),
            typeof(SystemParameterProperties), new FrameworkPropertyMetadata { Inherits = true });

        public static bool GetHighContrast(DependencyObject obj)
        {
            return (bool)obj.GetValue(HighContrastProperty);
        }

        public static void SetHighContrast(DependencyObject obj, bool value)
        {
            obj.SetValue(HighContrastProperty, value);
        }

        #endregion

       
    }
}
