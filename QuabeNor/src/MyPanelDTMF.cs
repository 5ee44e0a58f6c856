/*
 * A dial pad that sends DTMF tones through a bound Command. Clicks on the MyButton children of its
 * template and certain key releases both go through execAction. execAction turns the character
 * into an SDtmf value for Command, appends the character to the "displayBox" text box and plays
 * the matching tone from the IAudioManager registered in SimpleIoc. Nothing is sent, shown or
 * played while Command is null, and the display text is cleared when the panel is unloaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using ZenvoTec.Interfaces;
using ZenvoTec.Structs;
using QuabeNor.Xaml;

namespace QuabeNor
{
    public class MyPanelDTMF : Control
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(MyPanelDTMF), new FrameworkPropertyMetadata(null));

        private MyTextBox _myTextBox;

        public ICommand Command
        {
            get
            {
                return (ICommand)GetValue(CommandProperty);
            }
            set
            {
                SetValue(CommandProperty, value);
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must contain a MyTextBox named displayBox, because the text-changed
            // hookup and execAction use it directly.
            _myTextBox = (MyTextBox)GetTemplateChild("displayBox");
            _myTextBox.TextChanged += _myTextBox_TextChanged;

            // Only buttons already in the visual tree when the template is applied get the click
            // handler. Each button's CommandParameter supplies the character it sends.
            foreach (MyButton myButton in XamlTools.FindVisualChildren<MyButton>(this))
            {
                myButton.Click += onButtonClick;
            }
            KeyUp += MyPanelDTMF_KeyUp;
            this.Unloaded += myPanelDTMF_Unloaded;
        }

        private void myPanelDTMF_Unloaded(object sender, RoutedEventArgs e)
        {
            // Clears the digits shown, so the display starts empty the next time the panel is
            // used.
            if (_myTextBox != null)
            {
                _myTextBox.Text = string.Empty;
            }
        }

        private void MyPanelDTMF_KeyUp(object sender, KeyEventArgs e)
        {
            // Only the numeric-keypad digits, the keypad Multiply key (sent as "*") and the
            // top-row 3 key (sent as "#") are handled. Every other key is ignored.
            switch (e.Key)
            {
                case Key.NumPad0:
                    execAction("0");
                    break;
                case Key.NumPad1:
                    execAction("1");
                    break;
                case Key.NumPad2:
                    execAction("2");
                    break;
                case Key.NumPad3:
                    execAction("3");
                    break;
                case Key.NumPad4:
                    execAction("4");
                    break;
                case Key.NumPad5:
                    execAction("5");
                    break;
                case Key.NumPad6:
                    execAction("6");
                    break;
                case Key.NumPad7:
                    execAction("7");
                    break;
                case Key.NumPad8:
                    execAction("8");
                    break;
                case Key.NumPad9:
                    execAction("9");
                    break;
                case Key.Multiply:
                    execAction("*");
                    break;
                case Key.D3:
                    execAction("#");
                    break;
            }
        }

        private void _myTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            MyTextBox? myTextBox;

            myTextBox = sender as MyTextBox;
            if (myTextBox != null)
            {
                // Keeps the newest digits in view as the display grows.
                myTextBox.ScrollToEnd();
            }
        }

        private void onButtonClick(object sender, RoutedEventArgs e)
        {
            MyButton? myButton;

            myButton = sender as MyButton;
            if (myButton != null)
            {
                // The character comes from CommandParameter.ToString(), so a button whose
                // parameter is 5 sends "5".
                execAction(myButton.CommandParameter.ToString()!);
            }
        }

        /// <summary>
        /// The command receives the SDtmf value first, then the character is appended to the
        /// display, then the tone plays. A character outside the twelve known ones still reaches
        /// Command as a default SDtmf value and is appended, but plays no sound.
        /// </summary>
        private void execAction(string value)
        {
            if (Command != null)
            {
                Command.Execute(getTouch(value));
                _myTextBox.Text += value;
                playSound(value);
            }
        }

        private void playSound(string touch)
        {
            IAudioManager audioManager;

            // The audio manager is looked up in the SimpleIoc container on every key, so one must
            // be registered before any tone is sent.
            audioManager = SimpleIoc.Default.GetInstance<IAudioManager>();
            switch (touch)
            {
                case "0":
                    audioManager.PlaySound(DefaultSound.DTMF_0);
                    break;
                case "1":
                    audioManager.PlaySound(DefaultSound.DTMF_1);
                    break;
                case "2":
                    audioManager.PlaySound(DefaultSound.DTMF_2);
                    break;
                case "3":
                    audioManager.PlaySound(DefaultSound.DTMF_3);
                    break;
                case "4":
                    audioManager.PlaySound(DefaultSound.DTMF_4);
                    break;
                case "5":
                    audioManager.PlaySound(DefaultSound.DTMF_5);
                    break;
                case "6":
                    audioManager.PlaySound(DefaultSound.DTMF_6);
                    break;
                case "7":
                    audioManager.PlaySound(DefaultSound.DTMF_7);
                    break;
                case "8":
                    audioManager.PlaySound(DefaultSound.DTMF_8);
                    break;
                case "9":
                    audioManager.PlaySound(DefaultSound.DTMF_9);
                    break;
                case "*":
                    audioManager.PlaySound(DefaultSound.DTMF_Star);
                    break;
                case "#":
                    audioManager.PlaySound(DefaultSound.DTMF_Sharp);
                    break;
            }
        }

        /// <summary>
        /// Maps "0" to "9", "*" and "#" to their SDtmf constants. Any other string gives the
        /// default SDtmf value.
        /// </summary>
        private SDtmf getTouch(string touch)
        {
            switch (touch)
            {
                case "0":
                    return SDtmf.DTMF_0;
                case "1":
                    return SDtmf.DTMF_1;
                case "2":
                    return SDtmf.DTMF_2;
                case "3":
                    return SDtmf.DTMF_3;
                case "4":
                    return SDtmf.DTMF_4;
                case "5":
                    return SDtmf.DTMF_5;
                case "6":
                    return SDtmf.DTMF_6;
                case "7":
                    return SDtmf.DTMF_7;
                case "8":
                    return SDtmf.DTMF_8;
                case "9":
                    return SDtmf.DTMF_9;
                case "*":
                    return SDtmf.DTMF_Star;
                case "#":
                    return SDtmf.DTMF_Sharp;
                default:
                    return new SDtmf();
            }
        }
    }
}
