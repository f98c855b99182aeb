// Stand-in for Prime31's MessageKit: observers by int message type, called in the order they were added.
using System;
using System.Collections.Generic;

namespace Prime31.MessageKit {

    public static class MessageKit {

        private static readonly Dictionary<int, List<Action>> observers = new Dictionary<int, List<Action>>();

        public static void addObserver(int messageType, Action handler) {
            if (!observers.ContainsKey(messageType)) {
                observers[messageType] = new List<Action>();
            }
            observers[messageType].Add(handler);
        }

        public static void removeObserver(int messageType, Action handler) {
            if (observers.ContainsKey(messageType)) {
                observers[messageType].Remove(handler);
            }
        }

        public static void post(int messageType) {
            if (observers.ContainsKey(messageType)) {
                foreach (Action handler in observers[messageType].ToArray()) {
                    handler();
                }
            }
        }
    }

    public static class MessageKit<T> {

        private static readonly Dictionary<int, List<Action<T>>> observers = new Dictionary<int, List<Action<T>>>();

        public static void addObserver(int messageType, Action<T> handler) {
            if (!observers.ContainsKey(messageType)) {
                observers[messageType] = new List<Action<T>>();
            }
            observers[messageType].Add(handler);
        }

        public static void removeObserver(int messageType, Action<T> handler) {
            if (observers.ContainsKey(messageType)) {
                observers[messageType].Remove(handler);
            }
        }

        public static void post(int messageType, T param) {
            if (observers.ContainsKey(messageType)) {
                foreach (Action<T> handler in observers[messageType].ToArray()) {
                    handler(param);
                }
            }
        }
    }
}
