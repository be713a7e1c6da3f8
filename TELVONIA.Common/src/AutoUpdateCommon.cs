/*
 * Holds the update-check node from appSettings, read once when the type loads, plus a shared
 * counter.
 */
using System.Configuration;

namespace TELVONIA.Common
{
    public static class AutoUpdateCommon
    {
        public static string Nodes = ConfigurationManager.AppSettings["CheckUpdateNode"];
        public static int number = 0;
    }
}
