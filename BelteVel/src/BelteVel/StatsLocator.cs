/*
 * Registers StatsViewModel once in SimpleIoc's default container and returns the container's
 * instance from the property.
 */
using GalaSoft.MvvmLight.Ioc;

namespace BelteVel
{
    public class StatsLocator
    {
        static StatsLocator()
        {
            SimpleIoc.Default.Register<StatsViewModel>();
        }

        public StatsViewModel StatsViewModel
        {
            get
            {
                return SimpleIoc.Default.GetInstance<StatsViewModel>();
            }
        }
    }
}
