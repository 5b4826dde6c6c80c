using MvvmCross.Plugins.Messenger;

namespace QuasaDex.MvvmCross.Core
{
    /// <summary>
    /// Tells the platform toolbar to re-evaluate the action button of the sending view model.
    /// </summary>
    public class NMBarActionButtonUpdateMessage : MvxMessage
    {
        public NMBarActionButtonUpdateMessage(object sender)
            : base(sender)
        {
        }
    }
}
