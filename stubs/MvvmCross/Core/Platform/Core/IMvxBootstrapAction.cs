// Stand-in for MvvmCross.Platform.Core.IMvxBootstrapAction: a start-up action the setup finds by reflection and runs
namespace MvvmCross.Platform.Core
{
    public interface IMvxBootstrapAction
    {
        void Run();
    }
}
