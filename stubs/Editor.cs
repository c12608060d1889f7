// Stand-in for the editor itself (UIEditor, Tomato.Modularity): its runtime, module attributes and
// its start-up, which builds the container from the [Register] attributes and starts the modules.
using System;
using System.Reflection;
using Autofac;
using Common;
using Common._3dpControl;
using Tomato.Modularity;
using UICommon._3dpControl;

namespace UIEditor
{
    /// <summary>
    /// 运行模式
    /// </summary>
    public enum RuntimeMode { Edit, Play }

    /// <summary>
    /// 编辑器运行时
    /// </summary>
    public interface IRuntime
    {
        event Action<RuntimeMode> RuntimeContextChangedEvent;
    }

    /// <summary>
    /// 编辑器的运行时：切换模式时发出事件
    /// </summary>
    public class Runtime : IRuntime
    {
        public event Action<RuntimeMode> RuntimeContextChangedEvent;

        /// <summary>
        /// 切换运行模式
        /// </summary>
        public void Switch(RuntimeMode mode) => RuntimeContextChangedEvent?.Invoke(mode);
    }

    /// <summary>
    /// 编辑器启动
    /// </summary>
    public static class EditorStartup
    {
        /// <summary>
        /// 按程序集中的 Register 特性建立容器，再初始化非按需加载的模块
        /// </summary>
        public static void Start(Assembly assembly)
        {
            var builder = new ContainerBuilder();
            foreach (var type in assembly.GetTypes())
                foreach (var register in type.GetCustomAttributes<RegisterAttribute>())
                    builder.RegisterType(type).Keyed(register.Key, register.Service);
            builder.RegisterType<ControlInstancePool>().As<IControlInstancePool>().SingleInstance();
            builder.RegisterType<Runtime>().As<IRuntime>().SingleInstance();
            DependencyInjection.Container = builder.Build();

            foreach (var type in assembly.GetTypes())
            {
                var module = type.GetCustomAttribute<ModuleAttribute>();
                if (module != null && !module.OnDemand)
                    ((IModule)Activator.CreateInstance(type)).Initialize(null);
            }
        }
    }
}

namespace Tomato.Modularity
{
    /// <summary>
    /// 模块
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ModuleAttribute : Attribute
    {
        public string ModuleName { get; set; }
        public bool OnDemand { get; set; }
    }

    /// <summary>
    /// 模块接口
    /// </summary>
    public interface IModule
    {
        void Initialize(object parameter);
    }
}
