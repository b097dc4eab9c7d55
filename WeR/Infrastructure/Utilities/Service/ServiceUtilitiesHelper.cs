using System;

namespace WeR.Infrastructure.Utilities.Service
{
    public static class ServiceUtilitiesHelper
    {
        /// <summary>
        /// The folder the service runs from, where its settings files lie.
        /// </summary>
        public static string GetServiceRootPath()
        {
            return AppContext.BaseDirectory;
        }
    }
}
