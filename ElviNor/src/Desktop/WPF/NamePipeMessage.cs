using Newtonsoft.Json;

namespace Desktop.WPF
{
  /// <summary>
  /// Messages cross the pipe as JSON, so the property names are shared with the helper.
  /// </summary>
  public class NamePipeMessage
  {
    public int Id { get; set; }
    public string Command { get; set; }
    public string Parameters { get; set; }
    public string Infos { get; set; }
    public bool Status { get; set; }

    /// <summary>
    /// The JSON text is the pipe wire format.
    /// </summary>
    public override string ToString()
    {
      return JsonConvert.SerializeObject(this);
    }

  }
}
