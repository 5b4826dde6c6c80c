/*
 * Messenger message carrying which quick action was triggered; the type is fixed when the message
 * is created.
 */
using System;
using MvvmCross.Plugins.Messenger;

namespace ObriVex.Core
{
  public class QuickActionMessage : MvxMessage
  {
    public QuickActionMessage(object sender, QuickActionType type) : base(sender)
    {
      Type = type;
    }

    public QuickActionType Type { get; private set; }
  }
}
