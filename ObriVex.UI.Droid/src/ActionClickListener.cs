/*
 * Adapts .NET delegates to Android click listeners. One variant runs a parameterless action; the
 * other passes an item captured at construction, so one listener can be built per list item. A
 * null action makes a click do nothing.
 */
using Android.Views;
using Java.Lang;
using System;

namespace ObriVex.UI.Droid
{
    public class ActionClickListener : Java.Lang.Object, View.IOnClickListener
    {
        Action _action;

        public ActionClickListener(Action action)
        {
            _action = action;
        }

        public void OnClick(View v)
        {
            _action?.Invoke();
        }
    }

    public class ActionClickListener<T> : Java.Lang.Object, View.IOnClickListener
    {
        Action<T> _action;
        T _item;

        public ActionClickListener(Action<T> action, T item)
        {
            _action = action;
            _item = item;
        }

        public void OnClick(View v)
        {
            _action?.Invoke(_item);
        }
    }
}
