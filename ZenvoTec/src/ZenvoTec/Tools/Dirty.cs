/*
 * Change-tracking base for observable models. Property setters go through Set, which marks the
 * object dirty when the new value differs from the current one. IsDirty then checks that flag,
 * every nested IDirty collection and every nested IDirty property, recursively, and stops at the
 * first dirty one. Reset clears the flag and resets the same nested objects.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ZenvoTec.Interfaces;

namespace ZenvoTec.Tools
{
    public class Dirty : ObservableObject, IDirty
    {
        bool _dirty = false;

        /// <summary>
        /// Reads the current value through the public property named by the caller. It must run
        /// before the backing field is assigned, and it needs a public property of that name.
        /// Assigning an equal value leaves the flag unchanged.
        /// </summary>
        protected void dirty<T>(T newValue, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            var value = (T)this.GetType().GetProperty(propertyName).GetValue(this);
            if (!System.Collections.Generic.EqualityComparer<T>.Default.Equals(value, newValue))
                _dirty = true;
        }
        /// <summary>
        /// Returns the state as it was before clearing, so a caller can test and reset in one call.
        /// </summary>
        public bool IsDirty(bool autoReset)
        {
            var bret = IsDirty();
            if (autoReset)
                Reset();
            return bret;
        }
        public bool IsDirty()
        {
            var bret = _dirty;

            if (bret)
                return true;

            var properties = this.GetType().GetProperties();
            // The collection pass looks only at non-string enumerable properties. Only values that
            // cast to IEnumerable<IDirty> are walked, for example a List of IDirty children.
            foreach (PropertyInfo p in properties.Where(u => !typeof(string).Equals(u.PropertyType) && u.PropertyType.GetInterface("IEnumerable") != null && u.PropertyType.IsPrimitive == false))
            {
                if (p.CanWrite)
                {
                    var enumerable = p.GetValue(this) as IEnumerable<IDirty>;
                    if (enumerable != null)
                        foreach (var x in enumerable)
                        {
                            bret = x.IsDirty();
                            if (bret)
                                return true;
                        }
                }
            }

            // Single nested IDirty properties are checked next. Properties marked DirtyIgnore are
            // skipped.
            foreach (PropertyInfo p in properties.Where(u => u.PropertyType.GetInterface("IDirty") != null && Attribute.GetCustomAttribute(u, typeof(DirtyIgnoreAttribute)) == null))
            {
                if (p.CanWrite)
                {
                    IDirty val = (IDirty)p.GetValue(this);
                    if (val != null)
                    {
                        bret = val.IsDirty();
                        if (bret)
                            break;
                    }
                }
            }
            return bret;
        }
        public void Reset()
        {
            _dirty = false;
            var properties = this.GetType().GetProperties();
            foreach (PropertyInfo p in properties.Where(u => !typeof(string).Equals(u.PropertyType) && u.PropertyType.GetInterface("IEnumerable") != null && u.PropertyType.IsPrimitive == false))
            {
                var enumerable = p.GetValue(this) as IEnumerable<IDirty>;
                if (enumerable != null)
                {
                    foreach (var x in enumerable)
                        x.Reset();
                }
            }

            foreach (PropertyInfo p in properties.Where(u => u.PropertyType.GetInterface("IDirty") != null && Attribute.GetCustomAttribute(u, typeof(DirtyIgnoreAttribute)) == null))
            {
                if (p.CanWrite)
                {
                    ((IDirty)p.GetValue(this))?.Reset();
                }
            }
        }

        /// <summary>
        /// The comparison must come before the assignment because it reads the old value through
        /// the getter. PropertyChanged is raised even when the value did not change.
        /// </summary>
        protected void Set<T>(ref T property, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            this.dirty(value, propertyName);

            property = value;
            this.RaisePropertyChanged(propertyName);
        }
    }

    /// <summary>
    /// Marks a nested IDirty property that IsDirty and Reset leave out of their single-property
    /// pass.
    /// </summary>
    public class DirtyIgnoreAttribute : System.Attribute
    {
    }
    public class DirtyAttribute : System.Attribute
    {
    }
}
