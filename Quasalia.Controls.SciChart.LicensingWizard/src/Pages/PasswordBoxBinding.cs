/*
 * Keeps a PasswordBox and the Password attached property in step in both directions. A value set
 * through a binding is written into the box by OnPasswordChanged. When Attach is true, typing
 * raises PasswordChanged, and its handler writes the box text back into Password. Because Password
 * binds two-way by default, that text then flows on to the view model.
 */
using System.Windows;
using System.Windows.Controls;

namespace Quasalia.Controls.SciChart.LicensingWizard.Pages
{
    /// <summary>
    /// PasswordBox.Password cannot be bound; the views bind this attached property instead, on a
    /// PasswordBox with Attach="True" so that typing is copied back to the view model.
    /// </summary>
    public static class PasswordBoxBinding
    {
        public static readonly DependencyProperty PasswordProperty = DependencyProperty.RegisterAttached(
            "Password", typeof(string), typeof(PasswordBoxBinding),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnPasswordChanged));

        public static readonly DependencyProperty AttachProperty = DependencyProperty.RegisterAttached(
            "Attach", typeof(bool), typeof(PasswordBoxBinding), new PropertyMetadata(false, OnAttachChanged));

        public static string GetPassword(DependencyObject d) { return (string)d.GetValue(PasswordProperty); }
        public static void SetPassword(DependencyObject d, string value) { d.SetValue(PasswordProperty, value); }
        public static bool GetAttach(DependencyObject d) { return (bool)d.GetValue(AttachProperty); }
        public static void SetAttach(DependencyObject d, bool value) { d.SetValue(AttachProperty, value); }

        private static void OnAttachChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Attach is only valid on a PasswordBox; any other element throws
            // InvalidCastException.
            var box = (PasswordBox)d;
            // Removing the handler first means that setting Attach to true repeatedly never adds
            // it twice. Setting Attach to false simply leaves it removed.
            box.PasswordChanged -= OnPasswordBoxChanged;
            if ((bool)e.NewValue)
                box.PasswordChanged += OnPasswordBoxChanged;
        }

        private static void OnPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (PasswordBox)d;
            // A null value clears the box. The comparison stops a loop: when typing writes
            // Password back, this callback sees the same text and does not assign it to the box
            // again.
            var password = (string)e.NewValue ?? string.Empty;
            if (box.Password != password)
                box.Password = password;
        }

        private static void OnPasswordBoxChanged(object sender, RoutedEventArgs e)
        {
            var box = (PasswordBox)sender;
            SetPassword(box, box.Password);
        }
    }
}
