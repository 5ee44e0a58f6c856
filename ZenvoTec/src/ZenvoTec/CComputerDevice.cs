/*
 * Holds a computer device's id, name, type and volume as a bindable model whose setters go through
 * the inherited Set helper with the property name; volume starts at 80 and Clone makes a shallow
 * copy.
 */
using GalaSoft.MvvmLight;
using ZenvoTec.Enums;
using ZenvoTec.Tools;

// ReSharper disable once CheckNamespace
namespace ZenvoTec
{
    /// <summary>
    /// Computer Device management
    /// </summary>
    public class CComputerDevice : Dirty
    {
        private int _id;
        private string _name;
        private EComputerDeviceType _computerDeviceType;
        private int _volume = 80;

        public int Id
        {
            get { return _id; }
            set { this.Set(ref _id, value, "Id"); }
        }

        public string Name
        {
            get { return _name; }
            set { this.Set(ref _name, value, "Name"); }
        }

        public EComputerDeviceType ComputerDeviceType
        {
            get { return _computerDeviceType; }
            set { this.Set(ref _computerDeviceType, value, "ComputerDeviceType"); }
        }

        public int Volume
        {
            get { return _volume; }
            set { this.Set(ref _volume, value, "Volume"); }
        }

        public CComputerDevice Clone()
        {
            // MemberwiseClone copies every field, including those declared in the base class, so
            // the clone starts with identical values.
            return this.MemberwiseClone() as CComputerDevice;
        }
    }
}
