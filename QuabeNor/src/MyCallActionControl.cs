/*
 * Presents call controls for a conversation: many dependency properties carry call state, commands
 * and display options, while the Buttons collection holds the names of the buttons to show.
 * Buttons is rebuilt on Loaded and whenever CallActions changes. The rebuild takes the names of
 * CallActions' public bool properties that are true, then the comma-separated DisplayButtons
 * entries, and orders them by a fixed priority table. OnApplyTemplate looks up an ItemsControl
 * named MyItemsControl, and a change of Background passes the control to XamlTools.UpdateBlending
 * for the toggle button, button and icon control types.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telvirex.TWS.GenericClass;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Extensions;
using QuabeNor.Xaml;
using ZenvoTec.Interfaces;

namespace QuabeNor
{
	public class MyCallActionControl : Control
	{
		/// <summary>
		/// Created lazily by the Buttons getter, so reading through that property never yields
		/// null.
		/// </summary>
		private ObservableCollection<string> _buttons;
		private ItemsControl _itemsControl;

		public static readonly DependencyProperty IsSoftphoneProperty =
			DependencyProperty.RegisterAttached("IsSoftphone", typeof(bool), typeof(MyCallActionControl), new PropertyMetadata(false));
		public static readonly DependencyProperty IsMutedProperty =
			DependencyProperty.RegisterAttached("IsMuted", typeof(bool), typeof(MyCallActionControl), new PropertyMetadata(false));

		public static readonly DependencyProperty IsHandsFreeProperty =
			DependencyProperty.RegisterAttached("IsHandsFree", typeof(bool), typeof(MyCallActionControl), new PropertyMetadata(false));

		public static readonly DependencyProperty IsRecordingProperty =
			DependencyProperty.RegisterAttached("IsRecording", typeof(bool), typeof(MyCallActionControl), new PropertyMetadata(false));

		public static readonly DependencyProperty ConnectionProperty =
			DependencyProperty.RegisterAttached("Connection", typeof(CGenericConnection), typeof(MyCallActionControl),
												new PropertyMetadata(null));

		/// <summary>
		/// Its change callback rebuilds Buttons, so assigning a new action set refreshes the
		/// displayed buttons at once; setting an equal value raises no change and no rebuild.
		/// </summary>
		public static readonly DependencyProperty CallActionsProperty =
			DependencyProperty.RegisterAttached("CallActions", typeof(CCallAction), typeof(MyCallActionControl),
												new PropertyMetadata(null, (d, e) => onConnectionUpdated(d, e)));

		/// <summary>
		/// Comma-separated button names appended after the action buttons, for example "1,2,3".
		/// </summary>
		public static readonly DependencyProperty DisplayButtonsProperty =
			DependencyProperty.RegisterAttached("DisplayButtons", typeof(string), typeof(MyCallActionControl));

		public static readonly DependencyProperty CommandActionCallProperty =
			DependencyProperty.RegisterAttached("CommandActionCall", typeof(ICommand), typeof(MyCallActionControl));

		public static readonly DependencyProperty CommandDtmfProperty =
			DependencyProperty.RegisterAttached("CommandDtmf", typeof(ICommand), typeof(MyCallActionControl));

		public static readonly DependencyProperty DisplayDurationProperty =
			DependencyProperty.RegisterAttached("DisplayDuration", typeof(bool), typeof(MyCallActionControl), new PropertyMetadata(false));

		public static readonly DependencyProperty HideCallActionProperty =
			DependencyProperty.RegisterAttached("HideCallAction", typeof(bool), typeof(MyCallActionControl), new PropertyMetadata(false));

		public static readonly DependencyProperty ShowOptionsProperty =
			DependencyProperty.RegisterAttached("ShowOptions", typeof(bool), typeof(MyCallActionControl), new PropertyMetadata(true));

		public static readonly DependencyProperty ConversationProperty =
			DependencyProperty.RegisterAttached("Conversation", typeof(IConversation), typeof(MyCallActionControl), new PropertyMetadata(null, (d, e) => onConversationChanged(d, e)));

		public static readonly DependencyProperty CanRecordProperty =
			DependencyProperty.RegisterAttached("CanRecord", typeof(bool), typeof(MyCallActionControl), new PropertyMetadata(false));

		private static void onConversationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Ignores owners of any other type, since an attached property's callback can receive any
		/// DependencyObject.
		/// </summary>
		private static void onConnectionUpdated(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (d is MyCallActionControl call)
			{
				call.addButtons();
			}
		}

		public MyCallActionControl()
		{
			Loaded += onLoaded;
			DataContextChanged += myCallActionControl_DataContextChanged;
		}

		private void myCallActionControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
		}

		private void onLoaded(object sender, RoutedEventArgs e)
		{
			addButtons();
		}

		public bool IsSoftphone
		{
			get { return (bool)GetValue(IsSoftphoneProperty); }
			set { SetValue(IsSoftphoneProperty, value); }
		}

		public bool IsMuted
		{
			get { return (bool)GetValue(IsMutedProperty); }
			set { SetValue(IsMutedProperty, value); }
		}

		public bool IsHandsFree
		{
			get { return (bool)GetValue(IsHandsFreeProperty); }
			set { SetValue(IsHandsFreeProperty, value); }
		}

		public bool IsRecording
		{
			get { return (bool)GetValue(IsRecordingProperty); }
			set { SetValue(IsRecordingProperty, value); }
		}

		public object Connection
		{
			get { return GetValue(ConnectionProperty); }
			set { SetValue(ConnectionProperty, value); }
		}

		public CCallActionExt CallActions
		{
			get { return (CCallActionExt)GetValue(CallActionsProperty); }
			set { SetValue(CallActionsProperty, value); }
		}

		public ICommand CommandActionCall
		{
			get { return (ICommand)GetValue(CommandActionCallProperty); }
			set { SetValue(CommandActionCallProperty, value); }
		}

		public ICommand CommandDtmf
		{
			get { return (ICommand)GetValue(CommandDtmfProperty); }
			set { SetValue(CommandDtmfProperty, value); }
		}

		public string DisplayButtons
		{
			get { return (string)GetValue(DisplayButtonsProperty); }
			set { SetValue(DisplayButtonsProperty, value); }
		}

		public bool DisplayDuration
		{
			get { return (bool)GetValue(DisplayDurationProperty); }
			set { SetValue(DisplayDurationProperty, value); }
		}

		public bool HideCallAction
		{
			get { return (bool)GetValue(HideCallActionProperty); }
			set { SetValue(HideCallActionProperty, value); }
		}

		public IConversation Conversation
		{
			get { return (IConversation)GetValue(ConversationProperty); }
			set { SetValue(ConversationProperty, value); }
		}

		public bool CanRecord
		{
			get { return (bool)GetValue(CanRecordProperty); }
			set { SetValue(CanRecordProperty, value); }
		}

		public bool ShowOptions
		{
			get { return (bool)GetValue(ShowOptionsProperty); }
			set { SetValue(ShowOptionsProperty, value); }
		}

		public ObservableCollection<string> Buttons
		{
			get
			{
				if (_buttons == null)
				{
					_buttons = new ObservableCollection<string>();
				}

				return _buttons;
			}
			private set
			{
				_buttons = value;
			}
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// The cast throws if a part of that name has another type, and the field is null when
			// the template has no part of that name.
			_itemsControl = (ItemsControl)GetTemplateChild("MyItemsControl");
		}

		#region Conversation

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);
			// Runs only when Background gets a new non-null value unequal to the old one, so
			// clearing the background or re-setting an equal brush does nothing.
			if (e.Property == BackgroundProperty && e.NewValue != null && !e.NewValue.Equals(e.OldValue))
			{
				XamlTools.UpdateBlending<MyToggleButton>(this);
				XamlTools.UpdateBlending<MyButton>(this);
				XamlTools.UpdateBlending<MyIconControl>(this);
			}
		}

		/// <summary>
		/// Add knowns buttons
		/// </summary>
		private void addButtons()
		{
			// Cleared first so each rebuild starts from an empty list instead of adding to the
			// previous names.
			Buttons.Clear();
			var callAction = CallActions;
			// Add action buttons
			if (callAction != null && !HideCallAction)
			{
				// Reflection turns the flags of CallActions into names: each public property whose
				// current value is a boxed true contributes its own name, while false, null and
				// non-bool values are skipped. For example, Hold = true, Release = true and Answer
				// = false yield Hold and Release.
				var enableActions = callAction.GetType().GetProperties().Where(u =>
				{
					bool actionEnabled = false;
					var enabled = u.GetValue(callAction);
					return enabled is bool && (actionEnabled = (bool)enabled) == true;
				}).Select(u => u.Name);

				foreach (string action in enableActions)
				{
					Buttons.Add(action, false, true);
				}
			}

			// Add DTMF buttons
			if (DisplayButtons != null)
			{
				// Entries are not trimmed, so "1, 2" yields "1" and " 2", and an empty string
				// yields a single empty name.
				foreach (string button in DisplayButtons.Split(','))
				{
					Buttons.Add(button, false, true);
				}
			}

			// Orders by CompareCurrentState: with Hold, Release and 5, Release (0) comes before
			// Hold (30), and 5, missing from the table, ends up last.
			Buttons.Sort(u => u, new CompareCurrentState());
		}

		#endregion Conversation

		/// <summary>
		/// Orders button names by a fixed priority table, lower numbers first.
		/// </summary>
		private class CompareCurrentState : IComparer<string>
		{
			private Dictionary<string, int> _priority;

			public CompareCurrentState()
			{
				// MakeCall has -10 so it sorts before Release at 0; the other values rise in steps
				// of 10, with MultiTransfer at 65 between Transfer and Swaphold.
				_priority = new Dictionary<string, int>
				{
					{ "Release", 0 },
					{ "Answer", 10 },
					{ "AnswerWithVideo", 20 },
					{ "Hold", 30 },
					{ "UnHold", 40 },
					{ "Recover", 50 },
					{ "Transfer", 60 },
					{ "MultiTransfer", 65 },
					{ "Swaphold", 70 },
					{ "Conference", 80 },
					{ "DropConference", 90 },
					{ "HoldConference", 100 },
					{ "UnholdConference", 110 },
					{ "Callback", 120 },
					{ "SingleStepTransfer", 130 },
					{ "DivertCall", 140 },
					{ "AddToConference", 150 },
					{ "MakeCall", -10 },
				};
			}

			public int Compare(string x, string y)
			{
				try
				{
					// Names missing from the table, such as keypad digits, come after known
					// names and count as equal among themselves.
					int px, py;
					bool hasX = _priority.TryGetValue(x, out px);
					bool hasY = _priority.TryGetValue(y, out py);
					if (!hasX || !hasY)
					{
						// Example: x = "Hold", y = "7" gives hasX true and hasY false, so the
						// result is -1 and Hold sorts first; two unknown names give 0.
						return hasX == hasY ? 0 : (hasX ? -1 : 1);
					}

					if (px == py)
					{
						return 0;
					}

					if (px < py)
					{
						return -1;
					}

					return 1;
				}
				catch (System.Exception e)
				{
					CLogger.Error(e);
					return 0;
				}
			}
		}
	}
}
