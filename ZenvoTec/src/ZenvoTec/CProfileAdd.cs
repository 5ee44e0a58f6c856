/*
 * Plain profile entry implementing IProfileLight with auto-properties, so changes to it raise no
 * notifications, unlike CProfileLight.
 */
using GalaSoft.MvvmLight;
using ZenvoTec.Interfaces;

namespace ZenvoTec
{
  public class CProfileAdd : ViewModelBase, IProfileLight
  {
    public string Guid { get; set; }
    public string Name { get; set; }
    public bool IsDefault { get; set; }
    public bool IsSelected { get; set; }
    public bool IsActive { get; set; }
  }
}
