// Stand-in for the app's Android side, reached through UnityEngine's AndroidJavaClass and
// AndroidJavaObject. It records and prints each call (method and arguments) for the host to read,
// answers a payment request (SDKPay) as unpaid by sending GetPayCallback "false" to the
// "Main Camera" object, and a pending-order check (check_Budan_Now) with "0". It grants nothing and
// answers nothing else; a host may play the Android side's answers itself with Answer.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>Every call the scripts made on the Android side, in order.</summary>
        public static readonly List<(string method, object[] args)> Calls = new List<(string, object[])>();

        public void Call(string methodName, params object[] args)
        {
            Calls.Add((methodName, args));
            Console.WriteLine("Android <- " + methodName + "(" + string.Join(", ", args) + ")");
            if (methodName == "SDKPay") Answer("GetPayCallback", "false");
            else if (methodName == "check_Budan_Now") Answer("GetBudanCallback", "0");
        }

        /// <summary>Sends the Android side's answer to the "Main Camera" object, as the app does.</summary>
        public static void Answer(string callback, string value) =>
            GameObject.Find("Main Camera")?.SendMessage(callback, value);

        internal static void Reset() => Calls.Clear();
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }

        /// <summary>The one static the scripts read: the current activity.</summary>
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() => new T();
    }
}
