// Stand-in for Xamarin.Essentials' Permissions on the console phone: the phone's permission prompt,
// asked on the console (y/n), each answer kept for the run.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    // Xamarin.Essentials' own values, which the app is compiled against.
    public enum PermissionStatus
    {
        Unknown = 0,
        Denied = 1,
        Granted = 3,
    }

    public static class Permissions
    {
        public class CalendarRead { }

        public class CalendarWrite { }

        public static readonly Dictionary<Type, PermissionStatus> Answers = new();

        public static Task<PermissionStatus> CheckStatusAsync<TPermission>()
            => Task.FromResult(Answers.TryGetValue(typeof(TPermission), out var status) ? status : PermissionStatus.Unknown);

        public static Task<PermissionStatus> RequestAsync<TPermission>()
        {
            if (!Answers.ContainsKey(typeof(TPermission)))
            {
                Console.WriteLine($"Allow {typeof(TPermission).Name}? (y/n)");
                Answers[typeof(TPermission)] = Console.ReadLine() == "y" ? PermissionStatus.Granted : PermissionStatus.Denied;
            }

            return CheckStatusAsync<TPermission>();
        }
    }
}
