/*
 * Implements all three trace overloads with empty bodies, so every trace message given to it is
 * discarded.
 */
using System;
using MvvmCross.Platform.Logging;
using MvvmCross.Platform.Platform;

namespace ObriVex.Core
{
  public class NoLogOutputTrace : IMvxTrace
  {
    public void Trace(MvxTraceLevel level, string tag, Func<string> message) { }

    public void Trace(MvxTraceLevel level, string tag, string message) { }

    public void Trace(MvxTraceLevel level, string tag, string message, params object[] args) { }
  }
}
