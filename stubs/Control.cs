// Stand-in for the editor framework's control parts (Common, Common._3dpControl, UICommon._3dpControl
// and its Attribute, UICommon.Attribute, UICommon.Serialize): only what src/ calls.
using System;
using System.IO;
using System.Reflection;
using Autofac;
using NAssetsDatabase;
using OwnBuilt.Extend;
using UICommon.Attribute;
using UICommon._3dpControl.Attribute;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// 依赖注入容器
    /// </summary>
    public static class DependencyInjection
    {
        public static IContainer Container { get; set; }
    }

    /// <summary>
    /// 资源加载器
    /// </summary>
    public static class ResourceLoader
    {
        /// <summary>
        /// 从输出目录加载以控件类型命名的缩略图，没有则为 null
        /// </summary>
        public static Texture2D GetThumbnail(string type)
        {
            var file = Path.Combine(AppContext.BaseDirectory, type + ".png");
            if (!File.Exists(file))
                return null;
            var texture = new Texture2D { name = type };
            texture.LoadImage(File.ReadAllBytes(file));
            return texture;
        }
    }
}

namespace Common.MessageCenter
{
    /// <summary>
    /// 占位：src/ 引用此命名空间但不取用其中类型
    /// </summary>
    static class Placeholder
    {
    }
}

namespace Common._3dpControl
{
    /// <summary>
    /// 控件
    /// </summary>
    public interface IControl
    {
    }

    /// <summary>
    /// 控件工厂
    /// </summary>
    public interface IControlFactory
    {
        IControl Create();
        IControl Mount(GameObject controlTemplate);
    }

    /// <summary>
    /// 控件信息
    /// </summary>
    public interface IControlInfo
    {
        string Type { get; }
        Texture2D ThumbnailTexture { get; }
        string Tooltip { get; }
        string ControlName { get; }
    }

    /// <summary>
    /// 控件目录
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ControlCatalogAttribute : System.Attribute
    {
        public enum CatalogType { VisualEffect }

        public CatalogType Type { get; set; }
    }

    /// <summary>
    /// 控件实例池
    /// </summary>
    public interface IControlInstancePool
    {
        T Get<T>() where T : Component, new();
    }

    /// <summary>
    /// 编辑器的控件实例池：按控件模板新建带 ImageExtend 的游戏物体，再挂上控件
    /// </summary>
    public class ControlInstancePool : IControlInstancePool
    {
        public T Get<T>() where T : Component, new()
        {
            var gameObject = new GameObject(typeof(T).Name);
            gameObject.AddComponent<ImageExtend>();
            return gameObject.AddComponent<T>();
        }
    }

    /// <summary>
    /// 控件基类
    /// </summary>
    public class Control : MonoBehaviour, IControl
    {
        void Awake() => OnAwake();

        void Start() => OnStart();

        protected virtual void OnAwake()
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        /// <summary>
        /// 把标记了 UIDefaultValue 的属性设为缺省值
        /// </summary>
        public void Initialize()
        {
            if (!GetType().IsDefined(typeof(DefaultValueClassAttribute), true))
                return;
            foreach (var property in GetType().GetProperties())
            {
                var attribute = property.GetCustomAttribute<UIDefaultValueAttribute>();
                if (attribute == null)
                    continue;
                var value = attribute.Value;
                property.SetValue(this, property.PropertyType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, property.PropertyType));
            }
        }

        /// <summary>
        /// 新值与旧值不同时应用新值
        /// </summary>
        protected void SetProperty<T>(T oldValue, T newValue, Action<T> apply)
        {
            if (!Equals(oldValue, newValue))
                apply(newValue);
        }
    }

    /// <summary>
    /// 游戏物体扩展
    /// </summary>
    public static class GameObjectExtensions
    {
        /// <summary>
        /// 添加控件并初始化
        /// </summary>
        public static T AddComponentAndInitialize<T>(this GameObject gameObject) where T : Control, new()
        {
            var control = gameObject.AddComponent<T>();
            control.Initialize();
            return control;
        }
    }
}

namespace UICommon._3dpControl
{
    /// <summary>
    /// 注册到容器：以 service 为服务，以 key 为键
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RegisterAttribute : System.Attribute
    {
        public RegisterAttribute(Type service, object key)
        {
            Service = service;
            Key = key;
        }

        public Type Service { get; }
        public object Key { get; }
    }

    /// <summary>
    /// 皮肤包基类
    /// </summary>
    public abstract class SkinSuiteBase
    {
        /// <summary>
        /// 缺省配置Id
        /// </summary>
        public abstract string DefaultIdentifier { get; set; }

        /// <summary>
        /// 编辑器把皮肤包应用到目标
        /// </summary>
        public void Apply(GameObject target) => OnApply(target);

        protected abstract void OnApply(GameObject target);

        /// <summary>
        /// 控件在该属性上的资源取皮肤资源的包、名称和类别并加载
        /// </summary>
        protected void RegisterAsSkin(object control, string propertyName, AssetBase asset)
        {
            var target = (AssetBase)control.GetType().GetProperty(propertyName).GetValue(control);
            target.Category = asset.Category;
            target.Pick(asset.PackIdentifier, asset.Asset);
        }
    }
}

namespace UICommon._3dpControl.Attribute
{
    /// <summary>
    /// 标记带缺省值属性的类
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DefaultValueClassAttribute : System.Attribute
    {
    }
}

namespace UICommon.Attribute
{
    /// <summary>
    /// 属性缺省值
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class UIDefaultValueAttribute : System.Attribute
    {
        public UIDefaultValueAttribute(object value)
        {
            Value = value;
        }

        /// <summary>
        /// 以 type 的构造参数构造缺省值，如颜色
        /// </summary>
        public UIDefaultValueAttribute(Type type, params object[] args)
        {
            Value = Activator.CreateInstance(type, args);
        }

        public object Value { get; }
    }
}

namespace UICommon.Serialize
{
    /// <summary>
    /// 图片皮肤定义
    /// </summary>
    public class ImageSkinDefine
    {
        /// <summary>
        /// 资源名称
        /// </summary>
        public string AssetName { get; set; }
    }
}
