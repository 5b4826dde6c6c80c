// Stand-in for MvvmCross.Core.ViewModels.IMvxViewModel / MvxViewModel (4.x lifecycle: Init, ReloadState, Start, SaveState)
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxViewModel
    {
        void Init(IMvxBundle parameters);
        void ReloadState(IMvxBundle state);
        void Start();
        void SaveState(IMvxBundle state);
    }

    public abstract class MvxViewModel : MvxNavigatingObject, IMvxViewModel
    {
        public MvxRequestedBy RequestedBy { get; set; }

        // Calls every public Init of the type hierarchy (base classes first) with the values named after its parameters.
        void IMvxViewModel.Init(IMvxBundle parameters)
        {
            var data = parameters?.Data ?? new MvxBundle().Data;
            var inits = GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.Name == "Init" && !m.IsAbstract)
                .OrderBy(m => Depth(m.DeclaringType)).ToList();
            foreach (var init in inits)
            {
                var ps = init.GetParameters();
                object[] args;
                if (ps.Length == 1 && ps[0].ParameterType == typeof(IMvxBundle))
                    args = new object[] { parameters };
                else if (ps.Length == 1 && !MvxSimpleValues.IsSimple(ps[0].ParameterType))
                    args = new[] { MvxSimpleValues.Rebuild(data, ps[0].ParameterType) };
                else
                    args = ps.Select(p => data.TryGetValue(p.Name, out var text) ? MvxSimpleValues.Parse(text, p.ParameterType)
                        : p.HasDefaultValue ? p.DefaultValue
                        : p.ParameterType.IsValueType ? System.Activator.CreateInstance(p.ParameterType) : null).ToArray();
                try
                {
                    init.Invoke(this, args);
                }
                catch (TargetInvocationException e) when (e.InnerException != null)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
            InitFromBundle(parameters);
        }

        static int Depth(System.Type type)
        {
            var depth = 0;
            for (; type != null; type = type.BaseType)
                depth++;
            return depth;
        }

        /// <summary>
        /// Only ReloadFromBundle runs; MvvmCross also calls public ReloadState methods with the
        /// saved values, as Init is called.
        /// </summary>
        void IMvxViewModel.ReloadState(IMvxBundle state) => ReloadFromBundle(state);

        /// <summary>
        /// Only SaveStateToBundle runs; MvvmCross also writes into the bundle the properties of
        /// objects returned by public parameterless SaveState methods.
        /// </summary>
        void IMvxViewModel.SaveState(IMvxBundle state) => SaveStateToBundle(state);

        public virtual void Start()
        {
        }

        protected virtual void InitFromBundle(IMvxBundle parameters)
        {
        }

        protected virtual void ReloadFromBundle(IMvxBundle state)
        {
        }

        protected virtual void SaveStateToBundle(IMvxBundle bundle)
        {
        }
    }
}
