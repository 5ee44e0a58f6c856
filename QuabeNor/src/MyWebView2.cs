/*
 * Wraps the WebView2 control with a factory that fills in creation properties, checks the runtime
 * through CheckWebView2 and starts core initialization. CreateAsync returns the control straight
 * away; once EnsureCoreWebView2Async completes, a continuation goes through the dispatcher helper
 * on the UI thread to subscribe to process-failure and browser-exit events. Those handlers log
 * what happened and reload the page when a render or frame render process exits.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using System;
using GalaSoft.MvvmLight.Ioc;
using TWS_Logger;
using ZenvoTec.Interfaces;
using QuabeNor.Xaml;

namespace QuabeNor
{
    public class MyWebView2 : WebView2
    {
        /// <summary>
        /// Runs synchronously: it starts core initialization and returns the control before that
        /// work finishes.
        /// </summary>
        private MyWebView2 InitializeAsync()
        {
            CLogger.Debug("MyWebView2=> Init");
            if (IsUpToDateAsync())
            {
                CLogger.Debug("MyWebView2=> EnsureCoreWebView2Async");
                // The continuation runs whether the initialization task succeeded or faulted, so
                // CoreWebView2 is checked for null before subscribing.
                EnsureCoreWebView2Async().ContinueWith(delegate
                {
                    SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(delegate
                    {
                        try
                        {
                            if (CoreWebView2 != null)
                            {
                                CoreWebView2.ProcessFailed += CoreWebView2_ProcessFailed;
                                CoreWebView2.Environment.BrowserProcessExited += Environment_BrowserProcessExited;
                            }
                        }
                        catch (Exception ex)
                        {
                            CLogger.Debug("MyWebView2 Error=> " + ex.Message);
                        }
                    });
                });
                // Logged as soon as initialization is started, not when it has completed.
                CLogger.Debug("MyWebView2=> EnsureCoreWebView2Async OK");
                return this;
            }

            // Reached when IsUpToDateAsync returns false, including after it has called Update or
            // caught an exception.
            throw new Exception("webview2 update cannot be downloaded");
        }

        private void Environment_BrowserProcessExited(object sender, CoreWebView2BrowserProcessExitedEventArgs e)
        {
            if (e.BrowserProcessExitKind == CoreWebView2BrowserProcessExitKind.Failed)
            {
                CLogger.Debug("MyWebView2=> process failed");
            }
            else
            {
                CLogger.Debug("MyWebView2=> " + e.BrowserProcessExitKind.ToString());
            }
        }

        private void CoreWebView2_ProcessFailed(object sender, CoreWebView2ProcessFailedEventArgs e)
        {
            switch (e.ProcessFailedKind)
            {
                case CoreWebView2ProcessFailedKind.BrowserProcessExited:
                    CLogger.Error("WebView exited unexpectedly. The control was automatically reloaded.");
                    break;
                case CoreWebView2ProcessFailedKind.RenderProcessUnresponsive:
                    CLogger.Error("WebView became unresponsive. The control was automatically reloaded.");
                    break;
                case CoreWebView2ProcessFailedKind.RenderProcessExited:
                case CoreWebView2ProcessFailedKind.FrameRenderProcessExited:
                    // Only render and frame render process exits reload here; the other failure
                    // kinds are logged without a reload from this handler.
                    Reload();
                    CLogger.Error("WebView exited unexpectedly. The page was automatically reloaded.");
                    break;
            }
            // Every failure kind, handled or not, is also logged with its exit code, reason and
            // process description.
            CLogger.Error($"MyWebView2Error=>{e.ExitCode} {e.Reason} {e.ProcessFailedKind} {e.ProcessDescription}");
        }

        public static MyWebView2 CreateAsync(Uri source, CoreWebView2CreationProperties creationProperties)
        {
            CLogger.Debug("MyWebView2=> Create");
            var properties = creationProperties ?? new CoreWebView2CreationProperties();
            if (properties.BrowserExecutableFolder == null)
            {
                // A null folder is replaced by the relative folder name "WebView2", so the runtime
                // is looked up relative to the working directory.
                properties.BrowserExecutableFolder = "WebView2";
            }
            return new MyWebView2
            {
                Source = source,
                CreationProperties = properties
            }.InitializeAsync();
        }

        /// <summary>
        /// Returns true only when Check passes; otherwise it calls Update and returns false, and
        /// any exception is logged and also gives false.
        /// </summary>
        public bool IsUpToDateAsync()
        {
            try
            {
                if (CheckWebView2.Instance.Check())
                {
                    return true;
                }
                CheckWebView2.Instance.Update();
                return false;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return false;
            }
        }
    }
}
