// Stand-in for the Unity engine (UnityEngine and its UI, EventSystems, Events and Serialization
// parts): only what src/ calls. There is no renderer and no frame loop: components are plain
// objects, Unity's messages are private methods called by name, and coroutines run through at once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// 引擎对象
    /// </summary>
    public class Object
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 销毁对象，游戏物体的组件收到 OnDestroy
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
                gameObject.components.ForEach(c => c.SendMessage("OnDestroy"));
        }
    }

    /// <summary>
    /// 游戏物体
    /// </summary>
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// 变换组件
        /// </summary>
        public Transform transform { get; }

        /// <summary>
        /// 添加组件，依次执行其 Awake、Start
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            component.SendMessage("Awake");
            component.SendMessage("Start");
            return component;
        }

        /// <summary>
        /// 获取该类型或其子类型的组件
        /// </summary>
        public T GetComponent<T>() => (T)(object)components.Find(c => c is T);
    }

    /// <summary>
    /// 组件
    /// </summary>
    public class Component : Object
    {
        /// <summary>
        /// 所在游戏物体
        /// </summary>
        public GameObject gameObject { get; internal set; }

        /// <summary>
        /// 所在游戏物体的变换组件
        /// </summary>
        public Transform transform => gameObject.transform;

        /// <summary>
        /// 获取同一游戏物体上的组件
        /// </summary>
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// 沿类链按名称查找并执行消息方法
        /// </summary>
        internal void SendMessage(string message)
        {
            for (var type = GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (method != null)
                {
                    method.Invoke(this, null);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// 变换组件
    /// </summary>
    public class Transform : Component
    {
    }

    /// <summary>
    /// 脚本组件
    /// </summary>
    public class MonoBehaviour : Component
    {
        /// <summary>
        /// 启动协程：没有帧，立即执行到底
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
            }
        }
    }

    /// <summary>
    /// 纹理
    /// </summary>
    public class Texture2D : Object
    {
        /// <summary>
        /// 图像文件数据
        /// </summary>
        public byte[] data { get; private set; }

        /// <summary>
        /// 载入图像文件数据
        /// </summary>
        public bool LoadImage(byte[] bytes)
        {
            data = bytes;
            return bytes.Length > 0;
        }
    }

    /// <summary>
    /// 精灵
    /// </summary>
    public class Sprite : Object
    {
        /// <summary>
        /// 纹理
        /// </summary>
        public Texture2D texture { get; set; }
    }

    /// <summary>
    /// 颜色
    /// </summary>
    public record struct Color(float r, float g, float b, float a);

    /// <summary>
    /// 日志
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// 等待帧结束
    /// </summary>
    public class WaitForEndOfFrame
    {
    }

    /// <summary>
    /// 序列化字段标记
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// 图片组件
    /// </summary>
    public class Image : EventSystems.UIBehaviour
    {
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public enum OriginHorizontal { Left, Right }
        public enum OriginVertical { Bottom, Top }
        public enum Origin90 { BottomLeft, TopLeft, TopRight, BottomRight }
        public enum Origin180 { Bottom, Left, Top, Right }
        public enum Origin360 { Bottom, Right, Top, Left }

        public Sprite sprite { get; set; }
        public Color color { get; set; }
        public float fillAmount { get; set; }
        public FillMethod fillMethod { get; set; }
        public int fillOrigin { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// UI 组件基类
    /// </summary>
    public class UIBehaviour : MonoBehaviour
    {
    }

    /// <summary>
    /// 指针事件数据
    /// </summary>
    public class PointerEventData
    {
        public enum InputButton { Left, Right, Middle }

        /// <summary>
        /// 按下的按键
        /// </summary>
        public InputButton button { get; set; }
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.Events
{
    /// <summary>
    /// 无参事件
    /// </summary>
    public class UnityEvent
    {
        event Action _calls;

        /// <summary>
        /// 添加监听
        /// </summary>
        public void AddListener(Action call) => _calls += call;

        /// <summary>
        /// 触发事件
        /// </summary>
        public void Invoke() => _calls?.Invoke();
    }
}

namespace UnityEngine.Serialization
{
    /// <summary>
    /// 字段的旧序列化名称
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class FormerlySerializedAs : Attribute
    {
        public FormerlySerializedAs(string oldName)
        {
        }
    }
}
