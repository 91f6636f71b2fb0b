// Stand-in for the shared library's options (Thorlabs.WPF.SharedLibrary.Option): the pages a
// plug-in offers and the window that shows them, one page at a time.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Thorlabs.WPF.SharedLibrary.Localization;

namespace Thorlabs.WPF.SharedLibrary.Option
{
    /// <summary>One page: its view is created as Activator.CreateInstance(ViewType, Params).</summary>
    public class OptionModel
    {
        public string DisplayName { get; set; }

        public Type ViewType { get; set; }

        public object[] Params { get; set; }

        public bool ShowTitle { get; set; } = true;
    }

    public class OptionService
    {
        private readonly List<OptionModel> options = new List<OptionModel>();

        internal IList<OptionModel> Options
        {
            get { return options; }
        }

        public void Add(OptionModel option)
        {
            options.Add(option);
        }
    }

    /// <summary>The page names on the left, the chosen page's view on the right.</summary>
    public class OptionWindow : Window
    {
        private readonly Dictionary<OptionModel, object> views = new Dictionary<OptionModel, object>();

        public OptionWindow(OptionService optionService)
        {
            Width = 640;
            Height = 440;
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var localization = LocalizationService.GetInstance();

            var pages = new ListBox { Width = 150, Margin = new Thickness(5) };
            foreach (var option in optionService.Options)
            {
                var item = new ListBoxItem { Tag = option };
                item.SetBinding(ContentProperty, localization.GetBindingExpress(option.DisplayName));
                pages.Items.Add(item);
            }
            var title = new TextBlock { FontSize = 16, FontWeight = FontWeights.Bold, Margin = new Thickness(5) };
            var page = new ContentControl { Margin = new Thickness(5) };
            pages.SelectionChanged += (sender, e) =>
            {
                var option = (OptionModel)((ListBoxItem)pages.SelectedItem).Tag;
                object view;
                if (!views.TryGetValue(option, out view))
                    views[option] = view = Activator.CreateInstance(option.ViewType, option.Params ?? new object[0]);
                title.Visibility = option.ShowTitle ? Visibility.Visible : Visibility.Collapsed;
                title.SetBinding(TextBlock.TextProperty, localization.GetBindingExpress(option.DisplayName));
                page.Content = view;
            };

            var right = new DockPanel();
            DockPanel.SetDock(title, Dock.Top);
            right.Children.Add(title);
            right.Children.Add(page);
            var root = new DockPanel();
            DockPanel.SetDock(pages, Dock.Left);
            root.Children.Add(pages);
            root.Children.Add(right);
            Content = root;
            if (pages.Items.Count > 0)
                pages.SelectedIndex = 0;
        }
    }
}
