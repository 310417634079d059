/*
 * Starts the process as a Windows service that runs a single NotificationThreads service instance.
 */
using System;

namespace NotificationService
{
    static class Program
    {
        /// <summary>
        /// Main entry point 
        /// </summary>
        [STAThread]
        static void Main()
        {
            System.ServiceProcess.ServiceBase.Run(new System.ServiceProcess.ServiceBase[] {
                new NotificationThreads() }); ;
        }
    }
}
