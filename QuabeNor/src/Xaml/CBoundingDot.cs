/*
 * Draws a horizontal row of ellipses in a Grid, one auto-width column per dot, and can make them
 * bounce in turn. The dots are built on Loaded and rebuilt whenever the count, amplitude or speed
 * changes, while fill, stroke, padding and size are pushed onto the existing ellipses instead.
 * When Animating is on, each dot gets its own forever-repeating storyboard that moves the fourth
 * transform of its TransformGroup vertically. The key times are staggered so the dots jump one
 * after another. Turning Animating off rebuilds the dots, replacing the animated ellipses with
 * fresh ones.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using ZenvoTec.Interfaces;


namespace QuabeNor.Xaml
{
    public class CBoundingDot : Grid
    {
        public int NumberOfDots { get => (int)GetValue(NumberOfDotsProperty); set => SetValue(NumberOfDotsProperty, value); }
        public Brush Fill { get => (Brush)GetValue(FillProperty); set => SetValue(FillProperty, value); }
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
        public double DotSize { get => (double)GetValue(DotSizeProperty); set => SetValue(DotSizeProperty, value); }
        public Brush Stroke { get => (Brush)GetValue(StrokeProperty); set => SetValue(StrokeProperty, value); }
        public double StrokeThickness { get => (double)GetValue(StrokeThicknessProperty); set => SetValue(StrokeThicknessProperty, value); }
        public bool Animating { get => (bool)GetValue(AnimatingProperty); set => SetValue(AnimatingProperty, value); }
        public int Amplitude { get => (int)GetValue(AmplitudeProperty); set => SetValue(AmplitudeProperty, value); }
        public double Speed { get => (double)GetValue(SpeedProperty); set => SetValue(SpeedProperty, value); }

        /// <summary>
        /// Count, amplitude and speed all use the rebuild callback, because the columns and every
        /// storyboard's key times depend on them.
        /// </summary>
        public static readonly DependencyProperty NumberOfDotsProperty = DependencyProperty.RegisterAttached(nameof(NumberOfDots), typeof(int), typeof(CBoundingDot), new PropertyMetadata(3, onNumberOfDotsUpdated));
        public static readonly DependencyProperty FillProperty = DependencyProperty.RegisterAttached(nameof(Fill), typeof(Brush), typeof(CBoundingDot), new PropertyMetadata(Brushes.Black, onUpdated));
        public static readonly DependencyProperty PaddingProperty = DependencyProperty.RegisterAttached(nameof(Padding), typeof(Thickness), typeof(CBoundingDot), new PropertyMetadata(new Thickness(4, 0, 4, 0), onUpdated));
        public static readonly DependencyProperty DotSizeProperty = DependencyProperty.RegisterAttached(nameof(DotSize), typeof(double), typeof(CBoundingDot), new PropertyMetadata((double)12, onDotSizeUpdated));
        public static readonly DependencyProperty StrokeProperty = DependencyProperty.RegisterAttached(nameof(Stroke), typeof(Brush), typeof(CBoundingDot), new PropertyMetadata(Brushes.Black, onUpdated));
        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.RegisterAttached(nameof(StrokeThickness), typeof(double), typeof(CBoundingDot), new PropertyMetadata((double)0, onUpdated));
        public static readonly DependencyProperty AnimatingProperty = DependencyProperty.RegisterAttached(nameof(Animating), typeof(bool), typeof(CBoundingDot), new PropertyMetadata(false, onAnimatingChanged));
        /// <summary>
        /// The default of -10 lifts each dot, because TranslateTransform.Y grows downward in WPF.
        /// </summary>
        public static readonly DependencyProperty AmplitudeProperty = DependencyProperty.RegisterAttached(nameof(Amplitude), typeof(int), typeof(CBoundingDot), new PropertyMetadata(-10, onNumberOfDotsUpdated));
        public static readonly DependencyProperty SpeedProperty = DependencyProperty.RegisterAttached(nameof(Speed), typeof(double), typeof(CBoundingDot), new PropertyMetadata(0.5, onNumberOfDotsUpdated));

        #region Events Properties

        /// <summary>
        /// Copies an appearance value onto every child by looking up a CLR property with the same
        /// name as the dependency property. A child that has no such property is skipped, because
        /// GetProperty returns null.
        /// </summary>
        private static void onUpdated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = d as CBoundingDot;
            if (obj != null)
            {
                foreach (var dot in obj.Children)
                {
                    string propertyName = e.Property.Name;
                    // Ellipse has no Padding property, so the dot spacing is applied as each
                    // ellipse's Margin.
                    if (propertyName == nameof(Padding))
                        propertyName = nameof(Margin);

                    var props = dot.GetType().GetProperty(propertyName);
                    props?.SetValue(dot, e.NewValue);

                }
            }
        }

        private static void onDotSizeUpdated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = d as CBoundingDot;
            if (obj != null)
            {
                // Resizes the existing ellipses in place instead of rebuilding them, so running
                // storyboards keep going.
                foreach (var dot in obj.Children)
                {
                    var ellipse = dot as Ellipse;
                    if (ellipse != null)
                    {
                        ellipse.Width = (double)e.NewValue;
                        ellipse.Height = (double)e.NewValue;
                    }
                }
            }
        }

        private static void onNumberOfDotsUpdated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = d as CBoundingDot;
            if (obj != null)
                obj.buildDots();
        }

        /// <summary>
        /// The new value of a property change as T; default when it is null or of another type.
        /// </summary>
        private T getValue<T>(object value)
        {
            return value is T typed ? typed : default(T);
        }

        private static void onAnimatingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = d as CBoundingDot;
            if (obj != null)
            {
                bool value = obj.getValue<bool>(e.NewValue);
                // Starting does not rebuild the dots, so before Loaded, when the grid has no
                // children yet, nothing is animated. buildDots will start the animation later
                // because Animating is then true.
                if (value)
                    obj.startAnimation();
                else
                    obj.buildDots();
            }
        }

        #endregion

        #region Constructor

        public CBoundingDot()
        {
            Loaded += onLoaded;
        }

        #endregion

        #region Events

        private void onLoaded(object sender, RoutedEventArgs e)
        {
            buildDots();
        }

        #endregion

        #region Methods

        private void buildDots()
        {
            // Clearing both collections first discards every existing child, including any
            // animated ellipses, so the grid holds exactly NumberOfDots columns afterwards.
            this.ColumnDefinitions.Clear();
            this.Children.Clear();
            for (int i = 0; i < NumberOfDots; i++)
            {
                this.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                Ellipse ellipse = buildEllipse();
                SetColumn(ellipse, i);
                this.Children.Add(ellipse);
            }

            // Starts the animation after the rebuild, so a change of count or speed while
            // animating restarts it with the new timing.
            if (Animating)
                startAnimation();
        }

        /// <summary>
        /// buildStoryBoards returns one storyboard per NumberOfDots, which matches the ellipses
        /// created by buildDots.
        /// </summary>
        private void startAnimation()
        {
            var storyboards = buildStoryBoards();
            int iStoryboard = 0;
            foreach (object item in this.Children)
            {
                var ellipse = item as Ellipse;
                if (ellipse != null)
                {
                    // The index only advances for Ellipse children, so each dot gets the
                    // storyboard with its own time slot.
                    ellipse.BeginStoryboard(storyboards[iStoryboard++]);
                }
            }
        }

        /// <summary>
        /// For dot i, the key frames stay at 0 except at time slot i+1, where the value jumps to
        /// Amplitude, and slot i+2, where it springs back to 0 with elastic easing. With 3 dots and
        /// Speed 0.5, the slots are 0, 0.5, 1.0, 1.5 and 2.0 seconds: dot 0 peaks at 0.5 and dot 2
        /// peaks at 1.5, and each cycle lasts 2.0 seconds.
        /// </summary>
        private Storyboard[] buildStoryBoards()
        {
            List<Storyboard> storyboards = new List<Storyboard>();
            double[] timesFrame = getTimeFrames();

            for (int i = 0; i < NumberOfDots; i++)
            {
                List<EasingDoubleKeyFrame> easingDKs = new List<EasingDoubleKeyFrame>();
                Storyboard storyboard;
                for (int j = 0; j < timesFrame.Length; j++)
                {
                    if (j == i + 1)
                    {
                        // The post-increment consumes the next slot here, so the return-to-zero
                        // frame replaces the flat frame at that time. Because i+1 is at most
                        // NumberOfDots, j stays within the NumberOfDots+2 frames.
                        easingDKs.Add(getEasingDoubleKeyFrame(timesFrame[j++], Amplitude));
                        easingDKs.Add(getEasingDoubleKeyFrame(timesFrame[j], 0d, true));
                    }
                    else
                    {
                        easingDKs.Add(getEasingDoubleKeyFrame(timesFrame[j], 0d));
                    }
                }

                storyboard = buildStoryboard(easingDKs);
                storyboards.Add(storyboard);
            }
            return storyboards.ToArray();
        }

        /// <summary>
        /// Produces NumberOfDots+2 evenly spaced times starting at 0, one Speed apart. The extra
        /// final slot gives the last dot room to land before the loop repeats.
        /// </summary>
        private double[] getTimeFrames()
        {
            List<double> frames = new List<double>();
            frames.Add(0d);
            for (int i = 0; i < NumberOfDots; i++)
                frames.Add(frames.Last() + Speed);

            frames.Add(frames.Last() + Speed);
            return frames.ToArray();
        }

        private EasingDoubleKeyFrame getEasingDoubleKeyFrame(double time, double value, bool easing = false)
        {
            var result = new EasingDoubleKeyFrame();
            result.KeyTime = KeyTime.FromTimeSpan(System.TimeSpan.FromSeconds(time));
            result.Value = value;

            if (easing)
            {
                result.EasingFunction = new ElasticEase()
                {
                    EasingMode = EasingMode.EaseOut,
                    Oscillations = 2,
                    Springiness = -5
                };
            }
            else
            {
                result.EasingFunction = new ExponentialEase() { EasingMode = EasingMode.EaseOut };
            }

            return result;
        }

        private Storyboard buildStoryboard(IEnumerable<EasingDoubleKeyFrame> easingDoubleKeys)
        {
            Storyboard storyboard = new Storyboard();
            storyboard.RepeatBehavior = RepeatBehavior.Forever;

            DoubleAnimationUsingKeyFrames uKeyFrames = new DoubleAnimationUsingKeyFrames();
            // Index [3] is the TranslateTransform, because buildEllipse adds it fourth. Reordering
            // that group would make this path animate a different transform.
            Storyboard.SetTargetProperty(uKeyFrames, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.Y)"));
            foreach (EasingDoubleKeyFrame easingDouble in easingDoubleKeys)
                uKeyFrames.KeyFrames.Add(easingDouble);

            storyboard.Children.Add(uKeyFrames);
            return storyboard;
        }

        private Ellipse buildEllipse()
        {
            // The group order scale, skew, rotate, translate must match the index used in
            // buildStoryboard's property path.
            var g = new TransformGroup();
            g.Children.Add(new ScaleTransform());
            g.Children.Add(new SkewTransform());
            g.Children.Add(new RotateTransform());
            g.Children.Add(new TranslateTransform());

            var dot = new Ellipse()
            {
                Fill = Fill,
                RenderTransformOrigin = new Point(0.5, 0.5),
                RenderTransform = g,
                Width = DotSize,
                Height = DotSize,
                UseLayoutRounding = true,
                Margin = Padding,
                Stroke = Stroke,
                StrokeThickness = StrokeThickness
            };

            return dot;
        }

        #endregion
    }
}
