using System;

namespace ZenvoTec
{
    /// <summary>
    /// arg lors  de l'evenement PositionReceived
    /// </summary>
    public class CurrentPositionEventArgs : EventArgs
    {
        /// <summary>
        /// Temps en seconde depuis lancement du son 
        /// </summary>
        public TimeSpan CurrentTime { get; set; }

        /// <summary>
        /// Temps total en  seconde (max duration)
        /// </summary>
        public TimeSpan TotalTime { get; set; }


        /// <summary>
        /// Position en octet du son
        /// </summary>
        public long Position { get; set; }

        /// <summary>
        /// Longueur en octet du son
        /// </summary>
        public long Length { get; set; }

    }
}
