using System;
using System.Threading.Tasks;

namespace ZenvoTec.Interfaces
{
    /// <summary>
    /// Load returns the initial position data; PositionChanged then reports updates and Stopped
    /// signals the end.
    /// </summary>
    public interface IMp3Player : IDisposable
    {
        event EventHandler Stopped;

        event EventHandler<CurrentPositionEventArgs> PositionChanged;

        /// <summary>
        /// Load media.
        /// </summary>
        /// <param name="uri"></param>
        Task<CurrentPositionEventArgs> Load(string uri);

        /// <summary>
        /// Play.
        /// </summary>
        void Play();

        /// <summary>
        /// Stop.
        /// </summary>
        void Stop();

        /// <summary>
        /// Pause.
        /// </summary>
        void Pause();

        /// <summary>
        /// Set position.
        /// </summary>
        /// <param name="seconds"></param>
        void SetPosition(double seconds);

        /// <summary>
        /// Get position.
        /// </summary>
        /// <returns></returns>
        CurrentPositionEventArgs GetPostion();
    }
}
