// Stand-in for Microsoft.AppCenter, .Analytics and .Crashes (not served here): Start only, printing what
// it was started with.
using System;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services)
            => Console.WriteLine($"App Center started with {appSecret} for {string.Join(", ", services.Select(s => s.Name))}");
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
    }
}
