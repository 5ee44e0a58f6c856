/*
 * Holds a window's name, size, position, maximized flag and always-on-top flag, and reports each
 * assignment to the inherited dirty method.
 */
using ZenvoTec.Interfaces;
using ZenvoTec.Tools;

namespace ZenvoTec.Tools
{
    public class CSettingsWindow : Dirty
    {
		public CSettingsWindow() { }

        public string Name { get => _name; 
			set {
				// dirty runs before the field changes, so during that call the getter still
				// returns the old value; if it throws, the field stays unchanged.
				dirty(value, nameof(Name));
				_name = value;
			}
		}
        public double Width { get => _width;
			set {
				dirty(value, nameof(Width));
				_width = value;
			}
		}
        public double Height { get => _height;
			set {
				dirty(value, nameof(Height));
				_height = value;
			}
		}
        public double Top { get => _top;
			set {
				dirty(value, nameof(Top));
				_top = value;
			}
		}
        public double Left { get => _left;
			set {
				dirty(value, nameof(Left));
				_left = value;
			}
		}
        public bool Maximized { get => _maximized;
			set {
				dirty(value, nameof(Maximized));
				_maximized = value;
			}
		}
        public bool AlwaysOnTop { get => _alwaysOnTop;
			set {
				dirty(value, nameof(AlwaysOnTop));
				_alwaysOnTop = value;
			}
		}

        /// <summary>
        /// These fields default to null, zero and false until they are set.
        /// </summary>
        string _name;
        double _width;
        double _height;
        double _top;
        double _left;
        bool _maximized;
        bool _alwaysOnTop;
    }
}
