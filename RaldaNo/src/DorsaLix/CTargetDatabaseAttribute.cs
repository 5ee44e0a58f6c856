/*
 * Class-level attribute that records which EDorsaLix value a class targets; the constructor
 * requires that value, and Name can replace it afterwards.
 */
using System;
using RaldaNo;

namespace DorsaLix
{
    [AttributeUsage(AttributeTargets.Class)]
    public class CTargetDatabaseAttribute : Attribute
    {
        EDorsaLix _name;
        public EDorsaLix Name { get => _name; set => _name = value; }

        public CTargetDatabaseAttribute(EDorsaLix name)
        {
            this._name = name;
        }
    }
}
