/*
 * Slider that keeps the value it shows apart from the value it reports. ReturnValue is written
 * only when the user finishes an interaction: a completed thumb drag, or a small or large step.
 * When ReturnValue is set from outside, it moves the slider unless a thumb drag is in progress. A
 * binding on ReturnValue therefore sees no intermediate drag values, and outside updates cannot
 * move the thumb during a drag.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Thorlabs.WPF.S5FC.Control
{
    public class CustemSlider : Slider
    {
        public static readonly DependencyProperty ReturnValueProperty =
            DependencyProperty.Register("ReturnValue", typeof (double), typeof (CustemSlider), new PropertyMetadata(0d, ReturnValuePropertyChangedCallback));

        public double ReturnValue
        {
            get { return (double)GetValue(ReturnValueProperty); }
            set { SetValue(ReturnValueProperty, value); }
        }

        private static void ReturnValuePropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            var custemSlider = dependencyObject as CustemSlider;
            if (custemSlider == null)
                return;

            // Outside values that arrive during a drag are dropped and not applied later. The
            // thumb keeps following the pointer, and the drag result overwrites ReturnValue when
            // the drag completes.
            if (custemSlider.IsThumbDraging)
                return;

            // Writing Value here does not write ReturnValue back, since only the drag-completed
            // and step handlers do that, so no feedback loop arises.
            custemSlider.Value = (double) e.NewValue;
        }

        public static readonly DependencyProperty IsThumbDragingProperty =
        DependencyProperty.Register("IsThumbDraging", typeof(bool), typeof(CustemSlider), new PropertyMetadata(false));

        public bool IsThumbDraging
        {
            get { return (bool)GetValue(IsThumbDragingProperty); }
            set { SetValue(IsThumbDragingProperty, value); }
        }

        protected override void OnThumbDragStarted(DragStartedEventArgs e)
        {
            base.OnThumbDragStarted(e);
            IsThumbDraging = true;
        }
        protected override void OnThumbDragCompleted(DragCompletedEventArgs e)
        {
            base.OnThumbDragCompleted(e);
            // ReturnValue is set before the flag is cleared. Its change callback therefore still
            // sees a drag in progress and does not assign Value again.
            ReturnValue = Value;
            IsThumbDraging = false;
        }
        protected override void OnDecreaseLarge()
        {
            base.OnDecreaseLarge();
            // Each step is a single discrete move, so it reports at once instead of waiting for a
            // completion event.
            ReturnValue = Value;
        }

        protected override void OnDecreaseSmall()
        {
            base.OnDecreaseSmall();
            ReturnValue = Value;
        }

        protected override void OnIncreaseLarge()
        {
            base.OnIncreaseLarge();
            ReturnValue = Value;
        }

        protected override void OnIncreaseSmall()
        {
            base.OnIncreaseSmall();
            ReturnValue = Value;
        }
    }
}
