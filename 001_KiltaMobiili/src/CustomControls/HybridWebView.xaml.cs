/*
 * WebView that holds one async login callback, runs it on request and then reloads its current
 * URL. It can also push an error page onto the navigation stack.
 */
using System;
using System.Threading.Tasks;
using KiltaMobiili.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace KiltaMobiili.CustomControls {
   [XamlCompilation (XamlCompilationOptions.Compile)]
   public partial class HybridWebView : WebView {
      public string CustomHeader {
         get; set;
      }

      public string PageRequest {
         get; set;
      }

      private Func<Task> _loginUpdateAction;

      /// <summary>
      /// Replaces any earlier callback; only the latest one is run.
      /// </summary>
      public void RegisterLoginUpdate (Func<Task> callback) {
         _loginUpdateAction = callback;
      }

      public void Cleanup () {
         _loginUpdateAction = null;
      }

      /// <summary>
      /// Returns without doing anything if no callback is registered or Cleanup has cleared it.
      /// Otherwise it waits for the callback before touching Source, which must be a
      /// UrlWebViewSource.
      /// </summary>
      public async Task InvokeLoginUpdate () {
         if ( _loginUpdateAction == null ) {
            return;
         }

         await _loginUpdateAction.Invoke ();

         
         //bit of a hack to reset webview location. Currently it does not change on Android 
         Source = (Source as UrlWebViewSource).Url;
      }

      public void ErrorPageRedirect () {
         Navigation.PushAsync (new HybridWebViewError ());
      }

      public HybridWebView () {
         InitializeComponent ();
      }
   }
}
