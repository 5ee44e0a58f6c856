/*
 * A lazily created singleton. Its static constructor registers PrattleViewModel in SimpleIoc, and
 * its property resolves that view model from the container.
 */
using GalaSoft.MvvmLight.Ioc;
using System.Windows;
using QuabeNor;

namespace VelneVo
{
    public class PrattleLocator
    {
        private static PrattleLocator _instance;
        private static object _locker;
        static PrattleLocator()
        {
            _locker = new object();
            SimpleIoc.Default.Register<PrattleManager.PrattleViewModel>();

        }
        public static PrattleLocator Instance
        {
            get
            {
                // The lock makes concurrent first calls create only one instance.
                lock (_locker)
                {
                    if (_instance == null)
                    {
                        lock (_locker)
                        {

                            _instance = new PrattleLocator();
                        }
                    }
                    return _instance;
                }
            }
        }


        /// <summary>
        /// Resolved on each access; SimpleIoc returns the same default instance every time.
        /// </summary>
        public PrattleManager.PrattleViewModel PrattleViewModel => SimpleIoc.Default.GetInstance<PrattleManager.PrattleViewModel>();
    }
}
