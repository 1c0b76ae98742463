/*
 * Stand-in for Firebase Cloud Messaging (Firebase.Messaging), a push service that can't be had
 * here: Subscribe records the topic and prints it.
 */
using System;
using System.Collections.Generic;

namespace Firebase.Messaging
{
    public static class FirebaseMessaging
    {
        public static readonly HashSet<string> Topics = new HashSet<string>();
        public static void Subscribe(string topic)
        {
            Topics.Add(topic);
            Console.WriteLine("Push topic subscribed: " + topic);
        }
    }
}
