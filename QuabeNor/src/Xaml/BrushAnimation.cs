/*
 * Animates a Brush-typed property by cross-fading from a start brush to an end brush: between the
 * two ends it draws the end brush over the start brush with an opacity equal to the clock's
 * progress, and at progress 0 or 1 it returns the bare brush. From and To, when set, replace the
 * origin and destination values that the animation system passes in.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;


namespace QuabeNor.Xaml {
	public class BrushAnimation : AnimationTimeline {
		public static readonly DependencyProperty FromProperty = DependencyProperty.Register("From", typeof(Brush), typeof(BrushAnimation));
		public static readonly DependencyProperty ToProperty = DependencyProperty.Register("To", typeof(Brush), typeof(BrushAnimation));

		public override Type TargetPropertyType
			=> typeof(Brush);

		public override object GetCurrentValue(object defaultOriginValue, object defaultDestinationValue, AnimationClock animationClock) => this.GetCurrentValue(defaultOriginValue as Brush, defaultDestinationValue as Brush, animationClock);
		/// <summary>
		/// With progress 0.25, the result is a VisualBrush of a 1×1 Border filled with the start
		/// brush, whose child shows the end brush at 25% opacity. A clock with no progress yields
		/// Transparent.
		/// </summary>
		public object GetCurrentValue(Brush defaultOriginValue, Brush defaultDestinationValue, AnimationClock animationClock) {
			if (!animationClock.CurrentProgress.HasValue) {
				return Brushes.Transparent;
			}

			defaultOriginValue = this.From ?? defaultOriginValue;
			defaultDestinationValue = this.To ?? defaultDestinationValue;

			if (animationClock.CurrentProgress.Value == 0d) {
				return defaultOriginValue;
			}

			if (animationClock.CurrentProgress.Value == 1d) {
				return defaultDestinationValue;
			}

			return new VisualBrush(new Border() {
				Width = 1d,
				Height = 1d,
				Background = defaultOriginValue,
				Child = new Border() {
					Background = defaultDestinationValue,
					Opacity = animationClock.CurrentProgress.Value
				}
			});
		}

		protected override Freezable CreateInstanceCore() => new BrushAnimation();
		public Brush From { get { return (Brush)this.GetValue(FromProperty); } set { this.SetValue(FromProperty, value); } }
		public Brush To { get { return (Brush)this.GetValue(ToProperty); } set { this.SetValue(ToProperty, value); } }
	}
}
