namespace Quasalia.Controls.ValvoLor.Visuals.RenderableSeries
{
    using System.Windows;
    using System.Windows.Media;
    
    /// <summary>
    /// Base for stroked 3D series. Each setting change calls OnInvalidateParentSurface, so the
    /// owning surface redraws.
    /// </summary>
    public abstract class StrokedRenderableSeries3D : BaseRenderableSeries3D
    {
        /// <summary>
        /// Defines the AntiAliasing property
        /// </summary>
        public static readonly DependencyProperty AntiAliasingProperty = DependencyProperty.Register(A.w.fn(2234), typeof(bool), typeof(BaseRenderableSeries3D), new PropertyMetadata((object)(A.q.em(1556) != 0), new PropertyChangedCallback(BaseRenderableSeries3D.OnInvalidateParentSurface)));

        /// <summary>
        /// Defines the SeriesColor property
        /// </summary>
        public static readonly DependencyProperty SeriesColorProperty = DependencyProperty.Register(A.w.fn(2259), typeof(Color), typeof(BaseRenderableSeries3D), new PropertyMetadata((object)Colors.White, new PropertyChangedCallback(BaseRenderableSeries3D.OnInvalidateParentSurface)));

        /// <summary>
        /// Defines the StrokeThickness property
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register(A.w.fn(2282), typeof(int), typeof(BaseRenderableSeries3D), new PropertyMetadata((object)A.q.em(1560), new PropertyChangedCallback(BaseRenderableSeries3D.OnInvalidateParentSurface)));

        protected StrokedRenderableSeries3D() { }
        
        /// <summary>
        /// An explicit static constructor means the property registrations run only when this type
        /// is first used.
        /// </summary>
        static StrokedRenderableSeries3D()
        {
        }
        
        /// <summary>
        /// Gets or sets whether the area is Antialiased
        /// </summary>
        /// <inheritdoc cref="IRenderableSeries.AntiAliasing"/>
        /// <remarks>
        /// Impacts performance for large datasets so set to False for best performance
        /// </remarks>
        public bool AntiAliasing
        {
            get
            {
                // Unboxing cannot fail on null, because WPF keeps a bool-typed property's value as
                // a bool.
                return (bool)this.GetValue(StrokedRenderableSeries3D.AntiAliasingProperty);
            }

            set
            {
                // WPF runs the redraw callback only when the effective value actually changes, so
                // setting the same value again costs nothing.
                this.SetValue(StrokedRenderableSeries3D.AntiAliasingProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the color of the series
        /// </summary>
        /// <value>The color of the series.</value>
        public Color SeriesColor
        {
            get
            {
                return (Color)this.GetValue(SeriesColorProperty);
            }

            set
            {
                this.SetValue(SeriesColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the stroke thickness for the series
        /// </summary>
        /// <value>The stroke thickness of the series.</value>
        public int StrokeThickness
        {
            get
            {
                // WPF checks at registration that the default from A.q.em(1560) is a boxed int.
                // Any other type makes Register throw and the type fail to initialise.
                return (int)this.GetValue(StrokeThicknessProperty);
            }

            set
            {
                // No range check is done here, so zero or negative values reach the renderer.
                this.SetValue(StrokeThicknessProperty, value);
            }
        }
    }
}
