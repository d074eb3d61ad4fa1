/*
 * Shows text that fades out, changes, and fades back in each time AnimatedText is set, unless
 * AnimationDisabled is true, in which case the text is swapped and shown at once. Each new
 * AnimatedText value goes through SetText, and the fading flag stops two fades from overlapping.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace KiltaMobiili.CustomControls {
   public class AnimatedLabel : Label {
      /// <summary>
      /// True for the whole fade-out/fade-in sequence; while it is set, SetText drops the new text
      /// instead of starting a second fade.
      /// </summary>
      private bool fading;

      public uint AnimationDuration { get; set; }

      public AnimatedLabel () {
         // Milliseconds per fade, so with the default one animated change takes about 4000 ms:
         // 2000 to fade out and 2000 to fade in.
         AnimationDuration = 2000;
         // Starts invisible; it becomes visible only when SetText sets opacity to 1.
         Opacity = 0;
      }

      public static BindableProperty AnimationDisabledProperty =
            BindableProperty.Create ("AnimationDisabled", typeof(bool), typeof (AnimatedLabel), true, BindingMode.OneWay,
                  null, HandleAnimationDisabledChanged);

      public bool AnimationDisabled {
         get {
            return (bool) GetValue (AnimationDisabledProperty);
         }
         set {
            SetValue (AnimationDisabledProperty, value);
         }
      }

      private static void HandleAnimationDisabledChanged (BindableObject bindable, object oldValue, object newValue) {
         var animatedLabel = bindable as AnimatedLabel;
      }

      public static BindableProperty AnimatedTextProperty =
            BindableProperty.Create ("AnimatedText", typeof(string), typeof (AnimatedLabel), null, BindingMode.OneWay,
                  propertyChanged: HandleAnimatedTextChanged);

      public string AnimatedText {
         get {
            return (string) GetValue (AnimatedTextProperty);
         }
         set {
            SetValue (AnimatedTextProperty, value);
         }
      }

      private static async void HandleAnimatedTextChanged (BindableObject bindable, object oldValue, object newValue) {
         await ( (AnimatedLabel) bindable ).SetText ( (string) newValue );
      }

      internal async Task SetText (string text) {
         if ( AnimationDisabled ) {
            Text = text;
            Opacity = 1;
         }
         else {
            if ( !fading ) {
               try {
                  fading = true;
                  await this.FadeTo (0, AnimationDuration);
                  Text = text;
                  await this.FadeTo (1, AnimationDuration);
                  fading = false;
               }
               catch {
                  Text = text;
                  fading = false;
               }
            }
         }
      }
   }
}
