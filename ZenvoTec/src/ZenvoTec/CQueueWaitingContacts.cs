/*
 * Represents one contact waiting in a queue, with a running wait display and a color that changes
 * as two time thresholds pass. The constructor reads both thresholds from JSON, with 15 s and 30 s
 * defaults, then starts a half-second timer that updates DisplayTimer and CurrentColor from the
 * timer's thread. Only Clear stops the timer.
 */
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight;
using Newtonsoft.Json;
using System;
using System.Timers;
using TWS_Logger;

namespace ZenvoTec
{
  public class CQueueWaitingContacts : ViewModelBase
  {
    private System.Timers.Timer _timer;
    private string _displayTimer = "00:01";
    private string _currentColor = "#FF000000";
    private CContactExt _contact;
    private CGenericQueueConnection _connection;
    private CPhoneQueueColor _phoneColor1;
    private CPhoneQueueColor _phoneColor2;
    private bool _displayCustomInfos;
    private string _lastTime;
    private CPhoneQueueOptions _options;

    public CQueueWaitingContacts(
  string timeColor1,
  string timeColor2,
  bool displayCustomInfos,
  CPhoneQueueOptions options)
    {
      setColors(timeColor1, timeColor2);
      // setColors creates the timer only when parsing succeeds. After a parse error the timer
      // stays null and the display never advances.
      if (_timer != null)
      {
        _timer.Enabled = true;
      }
      DisplayCustomInfos = displayCustomInfos;
      if (_phoneColor2 != null)
      {
        // Shows the second threshold as a time span; for example, 30 seconds becomes "00:00:30".
        LastTime = TimeSpan.FromSeconds(_phoneColor2.Time).ToString();
      }

      Options = options;
    }

    private void setColors(string timeColor1, string timeColor2)
    {
      try
      {
        if (!string.IsNullOrWhiteSpace(timeColor1))
        {
          _phoneColor1 = JsonConvert.DeserializeObject<CPhoneQueueColor>(timeColor1);
        }
        else if (_phoneColor1 == null)
        {
          _phoneColor1 = new CPhoneQueueColor { Time = 15, Color = "#ffd700" };
        }

        if (!string.IsNullOrWhiteSpace(timeColor2))
        {
          _phoneColor2 = JsonConvert.DeserializeObject<CPhoneQueueColor>(timeColor2);
        }
        else if (_phoneColor2 == null)
        {
          _phoneColor2 = new CPhoneQueueColor { Time = 30, Color = "#b22222" };
        }

        // The start time is captured when the timer is built, so the wait counts from
        // construction.
        var nowtime = DateTime.Now;
        _timer = new System.Timers.Timer(500);
        _timer.Elapsed += (s, e) =>
        {
          // One second is added so that the first tick matches the initial "00:01". After 40 s the
          // span is 41 s, shown as "00:41". The mm format drops hours, so the display wraps after
          // 59 minutes.
          var span = e.SignalTime.AddSeconds(1) - nowtime;
          DisplayTimer = span.ToString("mm\\:ss");
          if (_phoneColor1 != null)
          {
            // With thresholds of 15 and 30, a 20 s span picks the first color and a 31 s span
            // picks the second. A span exactly at a threshold, or below 15, leaves the color
            // unchanged.
            if (_phoneColor1 != null && span.TotalSeconds > _phoneColor1.Time && span.TotalSeconds < _phoneColor2.Time)
            {
              CurrentColor = _phoneColor1.Color;
            }
            else if (_phoneColor2 != null && span.TotalSeconds > _phoneColor2.Time)
            {
              CurrentColor = _phoneColor2.Color;
            }
          }
        };
      }
      catch (Exception ex)
      {
        CLogger.Error(ex);
      }
    }

    public CContactExt Contact
    {
      get
      {
        return _contact;
      }
      set
      {
        _contact = value;
        RaisePropertyChanged("Contact");
      }
    }
    public CGenericQueueConnection Connection
    {
      get
      {
        return _connection;
      }
      set
      {
        _connection = value;
        RaisePropertyChanged("Connection");
      }
    }
    public string DisplayTimer
    {
      set
      {
        _displayTimer = value;
        RaisePropertyChanged("DisplayTimer");
      }
      get
      {
        return _displayTimer;
      }
    }
    public string CurrentColor
    {
      set
      {
        _currentColor = value;
        RaisePropertyChanged("CurrentColor");
      }
      get
      {
        return _currentColor;
      }
    }

    public bool DisplayCustomInfos
    {
      get
      {
        // True only when the flag is on and the contact has at least one custom entry. It stays
        // false until Contact is set.
        return _displayCustomInfos &&
          Contact != null &&
          Contact.Customs != null &&
          Contact.Customs.Length > 0;
      }
      set
      {
        _displayCustomInfos = value;
        RaisePropertyChanged("DisplayCustomInfos");
      }
    }

    public string LastTime
    {
      get { return _lastTime; }
      set
      {
        _lastTime = value;
        RaisePropertyChanged("LastTime");
      }
    }

    public CPhoneQueueOptions Options
    {
      get
      {
        return _options;
      }

      set
      {
        _options = value;
        RaisePropertyChanged("Options");
      }
    }

    public void Clear()
    {
      _timer?.Stop();
    }
  }
}
