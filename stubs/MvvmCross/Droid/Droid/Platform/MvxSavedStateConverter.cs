// Stand-in for MvvmCross.Droid.Platform.IMvxSavedStateConverter / MvxSavedStateConverter: writes a view model's saved state
// into an Android bundle
using Android.OS;
using MvvmCross.Core.ViewModels;

namespace MvvmCross.Droid.Platform
{
    /// <summary>
    /// Copies each saved-state pair as a string into a child bundle under SavedStateKey.
    /// </summary>
    public interface IMvxSavedStateConverter
    {
        void Write(Bundle bundle, IMvxBundle savedState);
    }

    public class MvxSavedStateConverter : IMvxSavedStateConverter
    {
        public const string SavedStateKey = "MvxSaveState";

        public void Write(Bundle bundle, IMvxBundle savedState)
        {
            var state = new Bundle();
            foreach (var pair in savedState.Data)
                state.PutString(pair.Key, pair.Value);
            bundle.PutParcelable(SavedStateKey, state);
        }
    }
}
