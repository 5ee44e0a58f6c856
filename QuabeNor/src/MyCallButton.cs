/*
 * A WPF button that turns a click into a call action: ActionName, together with whatever
 * CommandParameter holds, is wrapped in a CActionCallParameter and passed to Command, or, for a
 * queued call, sent as a messenger message. OnClick guards against repeat clicks with _clicked and
 * hands the work to OnClickAsync, which keeps the guard up for two seconds after the action. On
 * each Loaded the button blends its foreground, subscribes to language changes for its localized
 * tooltip, picks an icon style keyed by ActionName and hides itself depending on whether a
 * context-menu command is attached. Unloaded drops the language subscription.
 */
using Telvirex.TWS.GenericClass;
using Sharpnado.Tasks;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using QuabeNor.Theme;
using QuabeNor.Theme.Intefaces;
using TWS_Localizing;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Messenger;
using Lang = TWS_Localizing.Languages.Language;

namespace QuabeNor
{
    public class MyCallButton : MyButton, IBlending
    {
        /// <summary>
        /// Defaults to true, so the foreground is blended on load unless a style or caller turns it
        /// off; AffectsRender makes a change redraw the button.
        /// </summary>
        public static readonly DependencyProperty BlendingModeProperty =
          DependencyProperty.RegisterAttached("BlendingMode", typeof(bool), typeof(MyCallButton), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Selects the call action and with it the tooltip, the icon style key and the visibility
        /// rule; the default None makes a click fail in OnClickAsync.
        /// </summary>
        public static readonly DependencyProperty ActionNameProperty =
            DependencyProperty.RegisterAttached("ActionName", typeof(EActionCall), typeof(MyCallButton), new PropertyMetadata(EActionCall.None));

        private Border _border;
        /// <summary>
        /// Repeat-click guard shared by OnClick and OnClickAsync; both set it, and the finally
        /// block of OnClickAsync clears it.
        /// </summary>
        private bool _clicked;
        private CancellationTokenSource tokenSource;
        /// <summary>
        /// Actions meant to work through a context menu: in loaded, a button for one of these stays
        /// visible only when ContextMenuBehavior has a command attached, while a button for any
        /// other action is hidden when one is attached.
        /// </summary>
        public EActionCall[] ActionsWithMenu = new EActionCall[] { EActionCall.IVRDivertPassiveMenu };

        public MyCallButton()
        {
            Loaded += loaded;
            Unloaded += onUnloaded;
        }

        public event EventHandler OnFinishActionEvent;

        public bool BlendingMode
        {
            get => (bool)GetValue(BlendingModeProperty);
            set => SetValue(BlendingModeProperty, value);
        }

        public EActionCall ActionName
        {
            get => (EActionCall)GetValue(ActionNameProperty);
            set => SetValue(ActionNameProperty, value);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _border = (Border)GetTemplateChild("border");
        }

        private void onUnloaded(object sender, RoutedEventArgs e)
        {
            try
            {
                CMessengerManager.LANGUAGECHANGED.Unreceive(this, onLanguageChanged);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void onLanguageChanged(string obj)
        {
            setTooltip();
        }

        protected override void OnClick()
        {
            bool handedOff = false;
            try
            {
                // Blocks re-entry while a click is being handled. Once the asynchronous handler
                // has started, that handler clears the flag when it finishes.
                if (_clicked)
                    return;

                _clicked = true;

                // With a context-menu command attached the button takes the plain ButtonBase click
                // path instead of building a call parameter; because handedOff stays false, the
                // finally block releases the guard at once.
                if (Behavior.ContextMenuBehavior.GetCommand(this) != null)
                {
                    base.OnClick();
                    return;
                }

                // The asynchronous handler is handed to TaskMonitor.Create and not awaited here,
                // so OnClick returns without waiting for the action to finish.
                TaskMonitor.Create(OnClickAsync);
                handedOff = true;
            }
            finally
            {
                if (!handedOff)
                    _clicked = false;
            }
        }


        protected async Task OnClickAsync()
        {
            try
            {
                // The thrown exception is caught below and only logged, and the finally block
                // still clears the guard.
                if (ActionName == EActionCall.None)
                    throw new Exception("ActionName must be defined");

                _clicked = true;

                // The parameter type picks the payload: null sends only the action, a string goes
                // in as Number, a CGenericConnection as GenericConnection. Any other type does not
                // reach Command; only DivertCallFromQueue with a CGenericQueueConnection sends its
                // connection id through the messenger, and every other combination sends nothing
                // yet still raises OnFinishActionEvent.
                if (CommandParameter == null)
                {
                    Command?.Execute(new CActionCallParameter { ActionCall = ActionName });
                }
                else if (CommandParameter is string number)
                {
                    Command?.Execute(new CActionCallParameter { ActionCall = ActionName, Number = number });
                }
                else if (CommandParameter is CGenericConnection gc)
                {
                    Command?.Execute(new CActionCallParameter { ActionCall = ActionName, GenericConnection = gc });
                }
                else if (ActionName == EActionCall.DivertCallFromQueue)
                {
                    if (CommandParameter is CGenericQueueConnection gc2)
                    {
                        CMessengerManager.ACTIONCALL_INTERCEPT_CALLQUEUE.Send(gc2.m_connectionId);
                    }
                }

                OnFinishActionEvent?.Invoke(this, new EventArgs());

                // Keeps _clicked set for two seconds after the action, so OnClick ignores clicks
                // in that window.
                await Task.Delay(2000);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            finally
            {
                _clicked = false;
            }
        }

        private void loaded(object sender, RoutedEventArgs e)
        {
            blending();

            // The language subscription is taken on every load and dropped on every Unloaded, so
            // a button unloaded and then loaded again still follows language changes.
            CMessengerManager.LANGUAGECHANGED.Receive(this, onLanguageChanged);
            setTooltip();

            // An icon is supplied only when no content was given. The resource key is built from
            // the action, so PickUp looks up TelephoneStyle.PickUp; a missing key or a resource
            // that is not a Style leaves the content empty.
            if (Content == null)
            {
                var style = Application.Current.Resources[$"TelephoneStyle.{ActionName}"] as Style;

                if (style != null)
                {
                    Content = new MyIconControl { Margin = new Thickness(5), Style = style };
                }
            }

            if (ActionsWithMenu.Contains(ActionName))
            {
                if (Behavior.ContextMenuBehavior.GetCommand(this) == null)
                {
                    Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                if (Behavior.ContextMenuBehavior.GetCommand(this) != null)
                {
                    Visibility = Visibility.Collapsed;
                }
            }
        }

        private void setTooltip()
        {
            // Some actions share a label: Hold and HoldCall both show Held, and
            // TransferOnlyScenario and IVRDivertPassiveMenu both show Transfer, while Transfer
            // shows Alternate. An action not listed here leaves the current tooltip unchanged.
            switch (ActionName)
            {
                case EActionCall.PickUp:
                    ToolTip = Lang.PickUp;
                    break;

                case EActionCall.PickUpWithVideo:
                    ToolTip = Lang.PickUpWithVideo;
                    break;

                case EActionCall.Callback:
                    ToolTip = Lang.Callback;
                    break;

                case EActionCall.ConferenceCallControl:
                    ToolTip = Lang.CallControlConference;
                    break;

                case EActionCall.Divert:
                    ToolTip = Lang.Divert;
                    break;

                case EActionCall.DivertCallFromQueue:
                    ToolTip = Lang.DivertCallFromQueue;
                    break;

                case EActionCall.DropConference:
                    ToolTip = Lang.DropConference;
                    break;

                case EActionCall.Hold:
                    ToolTip = Lang.Held;
                    break;

                case EActionCall.HoldCall:
                    ToolTip = Lang.Held;
                    break;

                case EActionCall.InterceptCall:
                    ToolTip = Lang.InterceptCall;
                    break;

                case EActionCall.MakeCall:
                    ToolTip = Lang.Call;
                    break;

                case EActionCall.None:
                    ToolTip = Lang.None;
                    break;

                case EActionCall.Recover:
                    ToolTip = Lang.Recover;
                    break;

                case EActionCall.Release:
                    ToolTip = Lang.Release;
                    break;
                case EActionCall.SingleStepTransfer:
                    ToolTip = Lang.SingleStepTransfer;
                    break;
                case EActionCall.Transfer:
                    ToolTip = Lang.Alternate;
                    break;
                case EActionCall.TransferOnlyScenario:
                    ToolTip = Lang.Transfer;
                    break;

                case EActionCall.UnHold:
                    ToolTip = Lang.UnHold;
                    break;

                case EActionCall.UnholdConferenceCall:
                    ToolTip = Lang.UnholdConference;
                    break;

                case EActionCall.IVRDivertPassiveMenu:
                    ToolTip = Lang.Transfer;
                    break;
            }
        }

        public void Update()
        {
            blending();
        }

        public void Update(Color backgroundColor)
        {
        }

        private void blending()
        {
            // Only a solid brush is blended. The new brush is computed from the current foreground
            // colour, so each call works from the result of the previous one.
            if (Foreground is SolidColorBrush && BlendingMode)
            {
                Color colorpolicies = ((SolidColorBrush)Foreground).Color;
                Foreground = BlendingManager.Blending(colorpolicies, this);
            }
        }
    }
}
