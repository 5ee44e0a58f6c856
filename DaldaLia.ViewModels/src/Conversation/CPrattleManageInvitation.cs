/*
 * Lets a user invite contacts to a video conference. It holds a start and end day plus "HH:mm"
 * hour strings, keeps them no earlier than now and in order, and collects recipients, including
 * name and e-mail pairs typed in by hand. The day and hour setters share the four backing fields
 * and call the build and check helpers, which may assign the other day property, so one assignment
 * can cascade through several setters. Two commands get a link from the registered
 * IVideoConference service and pass it to SendMailAsync. SendMailAsync sends platform users a chat
 * message and e-mails everyone else. ResetInvitation restores the defaults.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Sharpnado.Tasks;
using System;
using System.Net.Mail;
using System.Threading.Tasks;

using RaldaNo;
using DorsaLix;
using TWS_Localizing.Languages;
using TWS_Manager;
using ZenvoTec;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using BrideNor;
using System.Globalization;
using TWS_Localizing;
using TWS_Logger;

namespace DaldaLia.ViewModels.Conversation
{
    public class CPrattleManageInvitation : CPrattleManageGroup
    {
        private RelayCommand _commandAddContactTemp;
        private string _contactName;
        private string _contactMail;
        /// <summary>
        /// Days keep a time component, because checkCurrentDay can replace them with DateTime.Now;
        /// the hour logic compares only their .Date parts.
        /// </summary>
        private DateTime _sendInvitDateStartDay;
        private DateTime _sendInvitDateEndDay;
        /// <summary>
        /// Hours are held as "HH:mm" strings and parsed with buildDateTimeFromString whenever they
        /// are compared.
        /// </summary>
        private string _sendInvitDateStartHour;
        private string _sendInvitDateEndHour;

        public string ContactName
        {
            get
            {
                return _contactName;
            }
            set
            {
                _contactName = value;
                // Only CanAddContactTemp is raised, not ContactName itself, so code that changes
                // this value raises ContactName on its own.
                RaisePropertyChanged("CanAddContactTemp");
            }
        }

        public string ContactMail
        {
            get
            {
                return _contactMail;
            }
            set
            {
                _contactMail = value;
                RaisePropertyChanged("CanAddContactTemp");
            }
        }

        public DateTime SendInvitDateStartDay
        {
            get
            {
                return _sendInvitDateStartDay;
            }
            set
            {
                // A day earlier than now becomes DateTime.Now, and the end day is then pushed to
                // the later of the two days.
                _sendInvitDateStartDay = checkCurrentDay(value);
                _sendInvitDateEndDay = buildConsistentStartEndDay(_sendInvitDateStartDay, true);
                RaisePropertyChanged("SendInvitDateStartDay");
                RaisePropertyChanged("SendInvitDateEndDay");
                // Reassigning the start hour reruns its setter, so the hour is checked again
                // against the new day and the end hour is put back in order.
                SendInvitDateStartHour = _sendInvitDateStartHour;
            }
        }
        public DateTime SendInvitDateEndDay
        {
            get
            {
                return _sendInvitDateEndDay;
            }
            set
            {
                _sendInvitDateEndDay = checkCurrentDay(value);
                // Mirror of the start-day setter: the start day is pulled back so it is no later
                // than the end day.
                _sendInvitDateStartDay = buildConsistentStartEndDay(_sendInvitDateEndDay, false);
                RaisePropertyChanged("SendInvitDateEndDay");
                RaisePropertyChanged("SendInvitDateStartDay");
                SendInvitDateStartHour = _sendInvitDateStartHour;
            }
        }
        /// <summary>
        /// Gets or sets the send invit date start hour.
        /// </summary>
        /// <value>
        /// The send invit date start hour.
        /// </value>
        public string SendInvitDateStartHour
        {
            get
            {
                return _sendInvitDateStartHour;
            }
            set
            {
                // Example: at 10:07 today, the value "09:00" becomes "10:15". Then, if both days
                // match and start >= end, end becomes start plus one hour, so start "14:00" with
                // end "13:00" gives end "15:00".
                _sendInvitDateStartHour = checkCurrentTime(_sendInvitDateStartDay, value);
                _sendInvitDateEndHour = buildConsistentStartEndTime(_sendInvitDateStartHour, _sendInvitDateEndHour, true, 1);
                RaisePropertyChanged("SendInvitDateStartHour");
                RaisePropertyChanged("SendInvitDateEndHour");
            }
        }
        /// <summary>
        /// Gets or sets the send invit date end hour.
        /// </summary>
        /// <value>
        /// The send invit date end hour.
        /// </value>
        public string SendInvitDateEndHour
        {
            get
            {
                return _sendInvitDateEndHour;
            }
            set
            {
                // Mirror case: on the same day, if the end is not after the start, start becomes
                // end minus one hour, so end "09:00" with start "10:00" gives start "08:00".
                _sendInvitDateEndHour = checkCurrentTime(_sendInvitDateEndDay, value);
                _sendInvitDateStartHour = buildConsistentStartEndTime(_sendInvitDateStartHour, _sendInvitDateEndHour, false, -1);
                RaisePropertyChanged("SendInvitDateEndHour");
                RaisePropertyChanged("SendInvitDateStartHour");
            }
        }

        private RelayCommand _command_SendMailDirectInvite;
        public RelayCommand Command_SendMailDirectInvite
        {
            get
            {
                // Created lazily on first access and reused afterwards.
                if (_command_SendMailDirectInvite == null)
                { _command_SendMailDirectInvite = new RelayCommand(onSendMailDirectInvite); }
                return _command_SendMailDirectInvite;
            }
        }


        private void onSendMailDirectInvite()
        {
            // The void command handler hands the async work to Sharpnado's TaskMonitor instead of
            // awaiting it.
            TaskMonitor.Create(onSendMailDirectInviteAsync);
        }

        private async Task onSendMailDirectInviteAsync()
        {
            // The configured validity is parsed as a number of minutes; when no value is set, 15
            // minutes is used.
            double linkValidityTime = ViewModelLocator.Parameters.VideoConferenceLinkValidityTimeInMin.TypedValue == null ? 15 :
                double.Parse(ViewModelLocator.Parameters.VideoConferenceLinkValidityTimeInMin.TypedValue);

            // The direct link expires at the click time plus that validity, for example 15 minutes
            // later.
            string directLink = SimpleIoc.Default.GetInstance<IVideoConference>().
                getDirectLink(DateTime.Now.AddMinutes(linkValidityTime));

            await SendMailAsync(directLink);
        }


        private RelayCommand _command_SendMailInvite;
        public RelayCommand Command_SendMailInvite
        {
            get
            {
                if (_command_SendMailInvite == null)
                { _command_SendMailInvite = new RelayCommand(onSendMailInvite); }
                return _command_SendMailInvite;
            }
        }


        private void onSendMailInvite()
        {
            TaskMonitor.Create(onSendMailInviteAsync);
        }

        private async Task onSendMailInviteAsync()
        {
            // Each bound is rebuilt by joining the short date string and the hour string, then
            // parsing the result with Convert.ToDateTime, both in the current culture.
            string url = SimpleIoc.Default.GetInstance<IVideoConference>().SendInviteUrl(Convert.ToDateTime(SendInvitDateStartDay.ToShortDateString() + " " + SendInvitDateStartHour), Convert.ToDateTime(SendInvitDateEndDay.ToShortDateString() + " " + SendInvitDateEndHour));
            await SendMailAsync(url);
        }

        private async Task SendMailAsync(string url)
        {
            CResult result = new CResult();
            // Adds the sender's own contact to the recipients. Its Guid matches the sender's, so
            // it takes the e-mail branch and the sender gets a copy. The entry stays in
            // SelectedContacts until something clears it, such as ResetInvitation.
            SelectedContacts.Add(ViewModelLocator.Instance.Main.MyUser.Contact);
            // Contacts are handled one at a time with each send awaited; a failed e-mail opens a
            // popup but the loop carries on.
            foreach (CContactExt contact in SelectedContacts)
            {
                //On envoi le message à la pratincole
                if (contact.Contact.IsUser && contact.Contact.Guid != ViewModelLocator.Instance.Main.MyUser.Contact.Contact.Guid)
                {
                    // JoinDuoAsync returns the one-to-one conversation contact for that person,
                    // and its Guid is the target of the chat message.
                    CContact fictiveContact = await CTwsManager.SignalRManager.JoinDuoAsync(contact.Contact.PersonGuid);

                    // The template receives the sender's display name, the URL, and the start and
                    // end as date-plus-hour text, in that order; the e-mail branch passes the same
                    // arguments.
                    await CTwsManager.SignalRManager.SendMessageAsync(fictiveContact.Guid,
                        string.Format(LangHelper.GetString("ConferenceInvitMailContent"),
                        ViewModelLocator.Instance.Main.MyUser.Contact.DisplayName,
                        url,
                        SendInvitDateStartDay.ToShortDateString() + " " + SendInvitDateStartHour,
                        SendInvitDateEndDay.ToShortDateString() + " " + SendInvitDateEndHour
                        ));
                }
                else
                {
                    string subject = string.Format(LangHelper.GetString("UserInviteYou"),
                           ViewModelLocator.Instance.Main.MyUser.Contact.DisplayName);
                    string text = string.Format(LangHelper.GetString("ConferenceInvitMailContent"),
                            ViewModelLocator.Instance.Main.MyUser.Contact.DisplayName,
                            url,
                            SendInvitDateStartDay.ToShortDateString() + " " + SendInvitDateStartHour,
                            SendInvitDateEndDay.ToShortDateString() + " " + SendInvitDateEndHour
                            );
                    // Only the contact's first e-mail address is used; contacts added by hand have
                    // exactly one.
                    result = await CWebServicesManager.Instance.User.TWS_SendEmailToAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid,
                    contact.Contact.Emails[0].Value,
                    contact.DisplayName,
                    subject,
                    text, true);
                    if (!result.Ok)
                    {
                        // The error popup can be closed by hand, and the server's error message is
                        // appended to the generic text.
                        var Popup = new CNotificationGeneric()
                        {
                            Id = "PopupErrorMail",
                            Title = Language.ConferenceSendInvitation,
                            Message = Language.serverException + " :  " + result.ErrorMessage,
                            CanManualClose = true,
                            OpeningTime = 30
                        };
                        CMessengerManager.OPEN_POPUP.Send(Popup);
                    }
                }
            }
        }

        public void ResetInvitation()
        {
            // Order matters: the end day and hour are set first, then the start day and hour. The
            // start-hour setter therefore runs last and pushes the end hour forward if the two
            // collide. Example at 10:20: end "12:00", start "11:00".
            SelectedContacts.Clear();
            ContactName = string.Empty;
            ContactMail = string.Empty;
            SendInvitDateEndDay = DateTime.Now;
            DateTime dTime = DateTime.Now;
            dTime = dTime.AddHours(2);
            SendInvitDateEndHour = dTime.ToString("HH:00");
            SendInvitDateStartDay = DateTime.Now;
            dTime = DateTime.Now;
            dTime = dTime.AddHours(1);
            SendInvitDateStartHour = dTime.ToString("HH:00");
            // The ContactName and ContactMail setters raise only CanAddContactTemp, so their own
            // notifications are raised here.
            RaisePropertyChanged("SelectedContacts");
            RaisePropertyChanged("ContactName");
            RaisePropertyChanged("ContactMail");
        }

        public RelayCommand Command_AddContactTemp
        {
            get
            {
                if (_commandAddContactTemp == null)
                { _commandAddContactTemp = new RelayCommand(onAddContactTemp); }
                return _commandAddContactTemp;
            }
        }

        private bool IsMailValid(string emailaddress)
        {
            try
            {
                // The MailAddress constructor throws FormatException for a malformed address; any
                // other exception it throws is not caught here.
                MailAddress m = new MailAddress(emailaddress);

                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }
        public Boolean CanAddContactTemp
        {
            get
            {
                try
                {
                    // Bound UI reads this again whenever ContactName or ContactMail changes. The
                    // whitespace test runs before IsMailValid, and the catch turns any exception
                    // into false.
                    return
                        !string.IsNullOrWhiteSpace(ContactMail) &&
                        IsMailValid(ContactMail) &&
                        !string.IsNullOrWhiteSpace(ContactName);
                }
                catch
                {
                    return false;
                }
            }
        }

        private void onAddContactTemp()
        {
            //Create Fictive contact
            CContact contact = new CContact();
            // The typed name becomes the last name and the typed address the only e-mail entry;
            // adding the contact to SelectedContacts lets SendMailAsync reach it.
            contact.Lastname = ContactName;
            contact.Emails.Add(new CContactInfo() { Type = EContactInfoType.Email, Value = ContactMail });

            SelectedContacts.Add(new CContactExt(contact, ViewModelLocator.CurrentUser, null));
            // Assigning through the setters also raises CanAddContactTemp, so the add command
            // shows as unavailable again once the fields are cleared.
            ContactName = "";
            RaisePropertyChanged("ContactName");
            ContactMail = "";
            RaisePropertyChanged("ContactMail");
        }

        /// <summary>
        /// Builds the consistent start end day.
        /// </summary>
        /// <param name="newDate">The new date.</param>
        /// <param name="fromStartDay">if set to <c>true</c> [from start day].</param>
        /// <returns>DateTime of valid newDate regarding start and end dates</returns>
        private DateTime buildConsistentStartEndDay(DateTime newDate, bool fromStartDay)
        {
            // Fallback returned if an exception is logged: the other day, left unchanged.
            DateTime datetimeToReturn = fromStartDay ? _sendInvitDateEndDay : _sendInvitDateStartDay;
            try
            {
                // From the start side the end day becomes the later of the two days; from the end
                // side the start day becomes the earlier one. Either result is then clamped to
                // now.
                if (fromStartDay)
                {
                    datetimeToReturn = newDate > _sendInvitDateEndDay ? newDate : _sendInvitDateEndDay;
                }
                else
                {
                    datetimeToReturn = newDate < _sendInvitDateStartDay ? newDate : _sendInvitDateStartDay;
                }
                return checkCurrentDay(datetimeToReturn);
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
            }
            return datetimeToReturn;
        }

        /// <summary>
        /// Builds the consistent start end time.
        /// </summary>
        /// <param name="startHour">The start hour.</param>
        /// <param name="endHour">The end hour.</param>
        /// <param name="checkStartHour">if set to <c>true</c> [check start hour].</param>
        private string buildConsistentStartEndTime(string startHour, string endHour, bool checkStartHour, int addHourValue)
        {
            // The hour being adjusted is returned unchanged when the days differ, when the hours
            // are already in order, or when an exception is logged.
            string stringHourToReturn = checkStartHour ? endHour : startHour;
            try
            {
                if (SendInvitDateStartDay.Date == SendInvitDateEndDay.Date)
                {
                    bool hourIsNotCoherant = false;
                    string hourToCheck = stringHourToReturn;
                    //On same day, we check if start hour is greater than end hour
                    if (checkStartHour)
                    {
                        // Start must be strictly before end; equal hours count as out of order.
                        hourIsNotCoherant = buildDateTimeFromString(startHour) >= buildDateTimeFromString(endHour);
                        hourToCheck = startHour;
                    }
                    else
                    {
                        hourIsNotCoherant = buildDateTimeFromString(endHour) <= buildDateTimeFromString(startHour);
                        hourToCheck = endHour;
                    }


                    if (hourIsNotCoherant)
                    {
                        //if start hour is upper or equal the end hour, we rebuild the hour start o end depending on day selected    
                        DateTime dayToCheck = checkStartHour ? SendInvitDateEndDay : SendInvitDateStartDay;
                        // The reference hour is placed on the other day's date and shifted by
                        // addHourValue: +1 when fixing the end, -1 when fixing the start. For
                        // example, start 23:30 gives 00:30 on the next day.
                        DateTime hourBuilded = dayToCheck.Date.Add(buildDateTimeFromString(hourToCheck).TimeOfDay).AddHours(addHourValue);
                        // keepHour moves a date before today to today at the same time and leaves
                        // dates from today onward as they are.
                        hourBuilded = checkCurrentDay(hourBuilded, true);
                        // When the shift crosses midnight, the other day property is assigned,
                        // which re-enters that day's setter and, through it, the start-hour
                        // setter.
                        if (hourBuilded.Date != dayToCheck.Date)
                        {
                            if (checkStartHour)
                            {
                                SendInvitDateEndDay = hourBuilded;
                            }
                            else
                            {
                                SendInvitDateStartDay = hourBuilded;
                            }
                        }

                        // The rebuilt hour still goes through checkCurrentTime, so a past hour on
                        // today's date is replaced.
                        return checkCurrentTime(hourBuilded, hourBuilded.ToString("HH:mm"));
                    }
                }
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
            }
            return stringHourToReturn;
        }

        /// <summary>
        /// Builds the date time from string.
        /// </summary>
        /// <param name="hour">The hour.</param>
        private DateTime buildDateTimeFromString(string hour)
        {
            try
            {
                // Parsing an "HH:mm" string alone gives today's date at that time, which lets
                // checkCurrentTime compare it directly with DateTime.Now.
                return DateTime.ParseExact(hour, "HH:mm", CultureInfo.InvariantCulture);
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
            }
            // Input that cannot be parsed is logged and replaced by the current moment.
            return DateTime.Now;
        }


        /// <summary>
        /// Checks the current day.
        /// </summary>
        /// <param name="newDate">The new date.</param>
        private DateTime checkCurrentDay(DateTime newDate, bool keepHour = false)
        {
            DateTime currentDay = DateTime.Now;

            // Without keepHour the floor is the exact current moment. With keepHour the floor is
            // today at newDate's own time of day, so only dates before today move.
            if (keepHour)
            {
                currentDay = new DateTime(currentDay.Year, currentDay.Month, currentDay.Day,
                    newDate.Hour, newDate.Minute, newDate.Second);
            }

            return newDate < currentDay ? currentDay : newDate;
        }

        /// <summary>
        /// Checks the current time.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <param name="newHour">The new hour.</param>
        private string checkCurrentTime(DateTime date, string newHour)
        {
            try
            {
                DateTime today = DateTime.Now;
                // Only hours on today's date are checked. A past hour becomes the floored current
                // quarter plus 15 minutes: 10:07 gives "10:15", and 10:45 gives "11:00".
                if (date.Date == today.Date)
                {
                    if (buildDateTimeFromString(newHour) < today)
                    {
                        DateTime hour = buildDateTimeToCloserQuarterTime(today);
                        hour = hour.AddMinutes(15);
                        newHour = hour.ToString("HH:mm");
                        
                    }
                }
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
            }
            return newHour;
        }
        /// <summary>
        /// Builds the date time to closer quarter time.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        private static DateTime buildDateTimeToCloserQuarterTime(DateTime dateTime)
        {
            int year = dateTime.Year;
            int month = dateTime.Month;
            int day = dateTime.Day;
            int hour = dateTime.Hour;
            // Subtracting minute % 15 rounds down to the quarter, so 37 becomes 30; seconds and
            // milliseconds are kept, not zeroed.
            int minute = dateTime.Minute - (dateTime.Minute % 15);
            int second = dateTime.Second;
            int milisecond = dateTime.Millisecond;
            DateTime today = new DateTime(year, month, day, hour, minute, second, milisecond);
            return today;
        }

        public CPrattleManageInvitation()
            : base(false)
        {
            // The backing fields are set directly, so no setter logic runs here. The start hour is
            // the next whole hour and the end hour the one after: 10:20 gives "11:00" and "12:00".
            _sendInvitDateStartDay = DateTime.Now;
            _sendInvitDateEndDay = DateTime.Now;
            DateTime dTime = DateTime.Now;
            dTime = dTime.AddHours(1);
            _sendInvitDateStartHour = dTime.ToString("HH:00");
            dTime = DateTime.Now;
            dTime = dTime.AddHours(2);
            _sendInvitDateEndHour = dTime.ToString("HH:00");
        }
    }
}
