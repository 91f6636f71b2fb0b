/*
 * Code-behind for the main view: it builds a MainViewModel around the chart, makes it the data
 * context, and handles editing, selection and focus in the sequence grid. A _cellEidt flag set in
 * BeginningEdit lets CellEditEnding or a combo box's DropDownClosed commit the whole row,
 * whichever comes first. Text boxes select all their text when they gain focus and move focus
 * onward on Return. The expand button switches grid row 2 between Auto height and a remembered
 * height.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Thorlabs.WPF.S5FC.ViewModel;
using Thorlabs.WPF.S5FC.Model;
using Thorlabs.WPF.S5FC.Control;
using Microsoft.Practices.Unity;

namespace Thorlabs.WPF.S5FC.View
{
    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : UserControl
    {
        MainViewModel vm;

        /// <summary>
        /// True from BeginningEdit until the first handler that commits the row clears it.
        /// </summary>
        bool _cellEidt = false;

        /// <summary>
        /// Numeric height of grid row 2, saved when the grid is collapsed and restored in pixels
        /// when it is expanded.
        /// </summary>
        double datagridheight;

        public MainView(bool isStandAlone,UnityServiceLocator LocalServiceLocator)
        {
            InitializeComponent();

            // The view model receives the lineChart control directly as well as the service
            // locator.
            vm = new MainViewModel(LocalServiceLocator,lineChart);
            
            this.DataContext = vm;
            vm.IsStandAlone = isStandAlone;
        }
        private void SequenceDataGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A mouse press on the grid clears the selection.
            SequenceDataGrid.SelectedIndex = -1;
        }

        private void SequenceDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SequenceDataGrid.SelectedItem != null && SequenceDataGrid.HasItems)
            {
                SequenceDataGrid.ScrollIntoView(SequenceDataGrid.SelectedItem);
                // CurrentItem is synced to the selection only when a column is current.
                if (SequenceDataGrid.CurrentColumn !=null)
                {
                SequenceDataGrid.CurrentItem = SequenceDataGrid.SelectedItem;
                }
            }
        }

        private void SequenceDataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {

            if (_cellEidt)
            {
                // The flag is cleared before CommitEdit, so the CellEditEnding that the commit
                // raises finds it false and does not commit again.
                _cellEidt = false;
                SequenceDataGrid.CommitEdit(DataGridEditingUnit.Row, true);

            }

        }

        private void SequenceDataGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            _cellEidt = true;
        }

        private void ComboBox_DropDownClosed(object sender, EventArgs e)
        {
            if (_cellEidt)
            {
                _cellEidt = false;
                SequenceDataGrid.CommitEdit(DataGridEditingUnit.Row, true);
                // After a combo box choice is committed, the row is deselected.
                SequenceDataGrid.SelectedIndex = -1;
            }
        }

        private void TextBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                TextBox tb = sender as TextBox;

                // Return moves focus to the next control instead of staying in the box.
                tb.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }

            base.OnPreviewKeyUp(e);
        }

        private void TextBox_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            var tb = sender as TextBox;
            // Tag must already hold a bool, which GotFocus supplies. The first mouse-up after
            // focus selects all again, because the click would otherwise place the caret; clearing
            // Tag lets later clicks position the caret normally.
            if ((bool)tb.Tag)
                tb.SelectAll();
            tb.Tag = false;
        }

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            var tb = sender as TextBox;
            tb.Tag = true;
            tb.SelectAll();
        }

        private void ExpandDataGrid_Click(object sender, RoutedEventArgs e)
        {
            if (vm.IsShowDataGrid)
            {
                // IsShowDataGrid true means the grid is shown now, so the row collapses to Auto
                // with no minimum height.
                datagridheight = grid.RowDefinitions[2].Height.Value;
                grid.RowDefinitions[2].Height = GridLength.Auto;
                grid.RowDefinitions[2].MinHeight = 0;
            }
            else
            {
                grid.RowDefinitions[2].Height = new GridLength(datagridheight);
                // When the grid is expanded again, the restored row gets a minimum height of 144.
                grid.RowDefinitions[2].MinHeight = 144;
                
            }
            // The flag is flipped only after the row layout has been changed to match it.
            vm.IsShowDataGrid = !vm.IsShowDataGrid;
        }
    }
}
