// Stands in for UnityEngine.Application: opening a URL goes to standard error, in place of the
// device's browser.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.Error.WriteLine("OpenURL: " + url);
        }
    }
}
