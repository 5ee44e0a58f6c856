/*
 * Pairs a waiting-time threshold in seconds with a color. ParameterName is left out of the JSON,
 * and each setter notifies only when the value really changes.
 */
using Newtonsoft.Json;

namespace ZenvoTec
{
  public class CPhoneQueueColor : GalaSoft.MvvmLight.ViewModelBase
  {
    [JsonIgnore]
    public string ParameterName { get; set; }

    private int _time;
    public int Time
    {
      set
      {
        if (_time != value)
        {
          _time = value;
          RaisePropertyChanged("Time");
        }
      }
      get { return _time; }
    }

    private string _color;
    public string Color
    {
      set
      {
        if (_color != value)
        {
          _color = value;
          RaisePropertyChanged("Color");
        }
      }
      get { return _color; }
    }

    public CPhoneQueueColor()
    {
    }

    /// <summary>
    /// Writes the fields directly, so building an instance raises no change notifications.
    /// </summary>
    public CPhoneQueueColor(string parameterName, int time, string color)
    {
      ParameterName = parameterName;
      _time = time;
      _color = color;
    }
  }
}
