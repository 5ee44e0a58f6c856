/*
 * A value converter whose Convert ignores every input and returns a new array of three types:
 * CGenericConnection, CGenericQueueConnection and CContactExt. Converting back throws
 * NotSupportedException.
 */
using Telvirex.TWS.GenericClass;
using System;
using System.Windows.Data;
using ZenvoTec;

namespace DraviDex.components
{
  public class CGenericConverter: IValueConverter
  {
    public object Convert(object value,Type targetType,object parameter,System.Globalization.CultureInfo culture)
    {
      return new Type[] { typeof(CGenericConnection), typeof(CGenericQueueConnection), typeof(CContactExt) };
    }

    public object ConvertBack(object value,Type targetType,object parameter,System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
