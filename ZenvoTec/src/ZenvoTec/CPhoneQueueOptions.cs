/*
 * Holds a queue's display options (title color, background, alert) and mirrors them as JSON in a
 * string parameter. Get builds an instance and binds it to the parameter; after that, every
 * property change serializes the whole object back into the parameter.
 */
using GalaSoft.MvvmLight;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using ZenvoTec.Extensions;

namespace ZenvoTec
{
  public class CPhoneQueueOptions : ObservableObject
  {
    private CMiniParameterExt<string> _parameter;

    private string _titleColor;
    public string TitleColor
    {
      set
      {
        setValue(ref _titleColor, value);
      }
      get
      {
        return _titleColor;
      }
    }

    private string _alert = "";
    private string _background;

    public string Background
    {
      set
      {
        setValue(ref _background, value);
      }
      get
      {
        return _background;
      }
    }

    public string Alert
    {
      get
      {
        return _alert;
      }

      set
      {
        setValue(ref _alert, value);
      }
    }

    [JsonIgnore]
    public bool IsSet => _parameter != null;

    private void setValue<T>(ref T alert, T value, [CallerMemberName] string propertyName = null)
    {
      alert = value;
      if (IsSet)
      {
        var serializeObject = JsonConvert.SerializeObject(this);
        _parameter.TypedValue = serializeObject;
      }
      RaisePropertyChanged(propertyName);

    }

    public static CPhoneQueueOptions Get(CMiniParameterExt<string> parameter)
    {
      var result = new CPhoneQueueOptions();
      if (parameter != null)
      {
        // Stored text that is not valid JSON is overwritten with the serialized default options,
        // so the parameter holds JSON afterwards.
        if (parameter.TypedValue.IsValidJson())
        {
          result = JsonConvert.DeserializeObject<CPhoneQueueOptions>(parameter.TypedValue);
        }
        else
        {
          var serializeObject = JsonConvert.SerializeObject(result);
          parameter.TypedValue = serializeObject;
        }
      }
      // The parameter is bound only after deserialization. The setters therefore run while IsSet
      // is false, and loading does not write back to the parameter.
      result._parameter = parameter;
      return result;
    }
  }
}
