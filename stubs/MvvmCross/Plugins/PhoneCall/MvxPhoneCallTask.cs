// Stand-in for MvvmCross.Plugin.PhoneCall: this machine has no dialer, so it prints and records the call it would make.
using System;
using System.Collections.Generic;

namespace MvvmCross.Plugin.PhoneCall
{
    public interface IMvxPhoneCallTask
    {
        void MakePhoneCall(string name, string number);
    }

    public class MvxPhoneCallTask : IMvxPhoneCallTask
    {
        public List<string> CalledNumbers { get; } = new List<string>();

        public void MakePhoneCall(string name, string number)
        {
            CalledNumbers.Add(number);
            Console.WriteLine($"[PhoneCall] dial {name} {number}");
        }
    }
}
