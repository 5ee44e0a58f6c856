using System;

namespace RaldaNo
{
    /// <summary>
    /// Class Defining the Application environment 
    /// </summary>
    public class CAppEnvironment
    {
        /// <summary>
        /// Operating system
        /// </summary>
        public String OS;

        /// <summary>
        /// Operating system version 
        /// </summary>
        public String Version;

        /// <summary>
        /// The number of the process running in the machine 
        /// </summary>
        public String Process;

        /// <summary>
        /// The amount of memory used by the application 
        /// </summary>
        public String Memory;
    }
}
