// Stand-in for MvvmCross.Platform.IoC.MvxLazySingletonCreator: one instance built on first use, shared by several registrations
using System;

namespace MvvmCross.Platform.IoC
{
    public class MvxLazySingletonCreator
    {
        readonly Type _type;
        readonly object _lock = new object();
        object _instance;

        public MvxLazySingletonCreator(Type type)
        {
            _type = type;
        }

        public object Instance
        {
            get { lock (_lock) return _instance ??= Mvx.IocConstruct(_type); }
        }
    }
}
